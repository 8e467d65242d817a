/*
 * When the clocks under both hearts are unclocked, slides each heart toward its set local x
 * (posBlue, posRed). Each heart keeps the y captured in Start, with z at 0.
 */
using UnityEngine;

public class move : MonoBehaviour
{
    public GameObject heartBlue;
    public GameObject heartRed;
    public float posBlue;
    public float posRed;
    Vector3 targetBlue;
    Vector3 targetRed;
    
    // Start is called before the first frame update
    void Start()
    {
        targetBlue = new Vector3(posBlue,heartBlue.transform.localPosition.y,0);
        targetRed = new Vector3(posRed,heartRed.transform.localPosition.y,0);

    }

    // Update is called once per frame
    void Update()
    {
        if(heartBlue.GetComponentInChildren<clock>().unclocked == true && heartRed.GetComponentInChildren<clock>().unclocked == true)
        {
            // Moves a tenth of the remaining distance per frame, so the pace depends on the frame
            // rate.
            heartBlue.transform.localPosition = Vector3.Slerp(heartBlue.transform.localPosition,targetBlue,0.1f);
            heartRed.transform.localPosition = Vector3.Slerp(heartRed.transform.localPosition,targetRed,0.1f);
        }
    }


}
