// Stand-in for Unity's scene files (not Unity's code): the prototype rooms Scene_Test1 and
// Scene_Test2 of TransferDetailsScript, with Testcoroutine printing its timings.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void PrototypeRoom()
    {
        var canvas = Obj("Canvas");
        var transfer = canvas.AddComponent<TransferDetailsScript>();
        transfer.AddArti = Assets.Artifacts[0];
        transfer.Player_Ref = Obj("Player");
        transfer.Current_Level_text = Obj<Text>("Room", canvas.transform);
        transfer.Player_Input_HP = Obj<Text>("HP", canvas.transform);
        transfer.Player_Input_Damage = Obj<Text>("Damage", canvas.transform);
        transfer.Player_Input_Gold = Obj<Text>("Gold", canvas.transform);
        foreach (var handler in new[] { "Increase_HP", "Decrease_HP", "Increase_Dmg", "Decrease_Dmg", "Increase_Gold", "Decrease_Gold" })
            Btn(handler.Replace("Increase_", "More").Replace("Decrease_", "Less"), canvas.transform, transfer, handler);
        Btn("NextRoom", canvas.transform, transfer, "Update_Transfer");
        Obj<Testcoroutine>("Timer");
    }
}
