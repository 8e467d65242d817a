using UnityEngine;

public class clock : MonoBehaviour
{
    [SerializeField] int clockID;
    public bool unclocked;
    public AudioClip failSound;
    public AudioClip unclockSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Opens only on a matching id, otherwise plays the fail sound; nothing here sets unclocked
    /// back to false.
    /// </summary>
    public virtual void OpenClock(int _keyId)
    {
            if(_keyId==clockID)
            {
                unclocked = true ;
                AudioSource.PlayClipAtPoint(unclockSound,transform.position);
            }else 
            {
                AudioSource.PlayClipAtPoint(failSound,transform.position);
            
            }

    }
}
