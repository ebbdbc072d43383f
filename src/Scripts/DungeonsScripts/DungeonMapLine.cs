/*
 * Draws a connecting line from this map node toward the next child of the Content object, so that
 * consecutive nodes appear linked. Start gathers the child count and the two positions once, then
 * DrawLine spawns a child object carrying its own LineRenderer. The last node draws nothing.
 */
using UnityEngine;

public class DungeonMapLine : MonoBehaviour
{
    // this script is supposed to create line from center of the first indexed object to the second indexed object 
    
    private LineRenderer LR;
    public GameObject Content;
    private int selfindex;
    private int nextindex;
    private int childcount;
    public Material Linematerial;
    private Vector3 selfpos;
    public Vector3 startoffset;
    private Vector3 nextpos;
    public Vector3 endoffset;
    
    void Start()
    {
        // Counted from the Content set in the Inspector, before the lookup below reassigns it.
        childcount = Content.transform.childCount;
        LR = gameObject.GetComponent<LineRenderer>();
        

        Content = GameObject.Find("Content");
        selfindex = transform.GetSiblingIndex();
        nextindex = selfindex + 1;
        selfpos = gameObject.transform.position;
        //get the position of the next child in the parent
        if (nextindex < childcount)
        {
            nextpos = Content.transform.GetChild(nextindex).position;
        }
        else if (nextindex == childcount)
        {
            nextpos = selfpos;
        }
        DrawLine();

    }
    private void Update()
    {
        Debug.Log(selfindex);
        Debug.Log(nextindex);
    }
    public void DrawLine()
    {
        if (nextindex < childcount)
        {
            // Each call adds another child object holding its own line.
            GameObject node = new GameObject();
            node.transform.SetParent(transform);
            LR = node.AddComponent<LineRenderer>();
            LR.startWidth = 0.2f;
            LR.endWidth = 0.2f;
            LR.material = Linematerial;
            LR.useWorldSpace = false;
            LR.SetPosition(0, selfpos + startoffset);
            LR.SetPosition(1, nextpos + endoffset);
        }
        
    }
    
}
