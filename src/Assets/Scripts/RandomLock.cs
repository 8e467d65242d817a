/*
 * A lock that activates one randomly chosen core and opens only for the key whose keyId equals
 * that core's index. When opened, it frees the key beneath it and slides the locker down 1.5
 * units.
 */
using UnityEngine;

public class RandomLock : clock
{
    public GameObject[] lockCores;
    public GameObject locker;
    int lockID;
    public GameObject keyUnder;
    Vector3 target;
    // Start is called before the first frame update
    void Start()
    {
        // The integer Range excludes its upper bound, so the index runs from 0 to Length-1.
        lockID = Random.Range(0,lockCores.Length);
        
        Debug.Log(lockID);
        lockCores[lockID].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if(unclocked)
        {
            // Each frame covers a fifth of the remaining distance.
            locker.transform.localPosition = Vector3.Slerp(locker.transform.localPosition,target,0.2f);
        }
    }
    public override void OpenClock(int _keyId)
    {
        if(_keyId == lockID)
        {
            unclocked = true ;
            AudioSource.PlayClipAtPoint(unclockSound,transform.position);
            keyUnder.GetComponent<key>().SetMove();
            target = new Vector3(locker.transform.localPosition.x,locker.transform.localPosition.y-1.5f,0);
        }else 
        {
            AudioSource.PlayClipAtPoint(failSound,transform.position);
        }
    }
}
