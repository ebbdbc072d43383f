/*
 * Generates dungeon names from fixed word lists and keeps the names already handed out.
 * CreateNewName assembles one random name, switching to a rarer form at certain list sizes.
 * Add_Names_to_List draws until an unstored name appears and records it. ChangeNames clears the
 * list and refills it with a given number of names.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test_Level_name : MonoBehaviour
{
    [HideInInspector] public List<string> All_Names = new List<string>();

    public string Add_Names_to_List()
    {
        string NewName = "";

        // An empty list cannot hold a duplicate, so the first name is stored unchecked.
        if (All_Names.Count <= 0)
        {
            NewName = CreateNewName();
            All_Names.Add(NewName);
        }
        else
        {
            string TestName = "";
            bool NameisUnique = false;
            int Tries = 0; // the ordinary names run out long before 3296, which counts the rarer ones too: stop when no new name turns up
            // 3296 is every possible name: 8x16x19 + 8x16 + 16x19 = 2864 ordinary forms plus
            // 8x16x3 + 16x3 = 432 rarer ones.
            while (NameisUnique == false && All_Names.Count < 3296 && Tries++ < 3296)
            {
                NameisUnique = true;
                TestName = CreateNewName();
                foreach (string item in All_Names)
                {
                    if (item == TestName) { NameisUnique = false; }
                }
            }
            // If the list is full or no unused name turned up, a message prints and an empty
            // string is returned without storing anything.
            if (All_Names.Count >= 3296 || NameisUnique == false) { print("All variables have been done"); }
            else
            {
                NewName = TestName;
                All_Names.Add(NewName);
            }
        }
        return NewName;
    }

    public void ChangeNames(int AmountOfNames)
    {
        // Counting restarts from 0, so the rarer forms land at the same positions on every
        // rebuild.
        All_Names.Clear();

        while (AmountOfNames > 0)
        {
            Add_Names_to_List();
            AmountOfNames--;
        }
    }

    public string CreateNewName()
    {
        List<string> Names_One = new List<string>()
        {
            "Desolate",
            "Abandoned",
            "Cursed",
            "Ancient",
            "Hidden",
            "Ancestral",
            "Ungodly",
            "Grand",
        };
        List<string> Names_Two = new List<string>()
        {
            "Dungeon",
            "Crypt",
            "Cavern",
            "Caverns",
            "Galleries",
            "Catacombs",
            "Shrine",
            "Temple",
            "Tomb",
            "Tunnels",
            "Cave",
            "Mountain",
            "Mountains",
            "Mines",
            "Castle",
            "Palace",
        };
        List<string> Names_Three = new List<string>()
        {
            "Xaaj",
            "Kavachas",
            "Hatnea",
            "Earh",
            "Ihosle",
            "Vucnals",
            "Satlas",
            "Usbolos",
            "Velles",
            "Shermes",
            "Ircels",
            "Valetu",
            "Opaen",
            "Dharati",
            "Pani",
            "Aga",
            "Hava",
            "The Damned",
            "the Tyrant",
        };
        List<string> Names_Four = new List<string>() { "Cupa'Nala", "Chanda'Dita", "Kala Jhutha" };

        string NewName = "";

        // Counts 51, 101 and so on pass. With 51 names stored, the next name ends with a
        // Names_Four word.
        if((All_Names.Count-1) % 50 == 0 && (All_Names.Count-1) != 0)
        {
            if(Random.Range(0,2) == 1)  { NewName = "The " + Names_One[Random.Range(0, Names_One.Count)] + " " + Names_Two[Random.Range(0, Names_Two.Count)] + " of " + Names_Four[Random.Range(0, Names_Four.Count)]; }
            else                        { NewName = "The " + Names_Two[Random.Range(0, Names_Two.Count)] + " of " + Names_Four[Random.Range(0, Names_Four.Count)];}
        }
        else
        {
            // Half the ordinary names skip Names_One; the other half split evenly between ending
            // with a Names_Three word and ending after Names_Two.
            if (Random.Range(0, 2) == 1)    
            {
                //Anamoly in which a The The string is created
                if (Random.Range(0, 2) == 1) { NewName = "The " + Names_One[Random.Range(0, Names_One.Count)] + " " + Names_Two[Random.Range(0, Names_Two.Count)] + " of " + Names_Three[Random.Range(0, Names_Three.Count)]; }
                else { NewName = "The " + Names_One[Random.Range(0, Names_One.Count)] + " " + Names_Two[Random.Range(0, Names_Two.Count)]; }

            }
            else                            {       NewName = "The " + Names_Two[Random.Range(0, Names_Two.Count)] + " of " + Names_Three[Random.Range(0, Names_Three.Count)];    }
        }
        return NewName;
    }
}
