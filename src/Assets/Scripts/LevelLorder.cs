/*
 * Watches every object tagged lock. Once all of them report unclocked, it plays the end animation
 * and, three seconds later, loads the next build index, or from index 4 on shows the win text
 * instead. R reloads the current scene and Q loads index 0, each after a sound and half a second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelLorder : MonoBehaviour
{
    public GameObject[] locks;
    public Animator animator;
    public AudioClip vectory;
    public AudioClip reload;
    [SerializeField]int sum = 0;
    bool playOnce;
    public GameObject winText;
    void Start()
    {
        animator = GetComponent<Animator>();
        locks= GameObject.FindGameObjectsWithTag("lock");
    }

    // Update is called once per frame
    void Update()
    {
        // Counting stops at the first locked entry, so sum reaches locks.Length only when every
        // lock is open. With no tagged locks, the check passes at once.
        sum = 0;
        foreach (GameObject lk in locks)
        {
            if(lk.GetComponent<clock>().unclocked == true)
            {
                sum++;
            }else {break;}
        }
        if(sum == locks.Length && playOnce== false)
        {
            
            
            StartCoroutine(LoadNextScene());
            // Keeps the end coroutine from being started again on every later frame.
            playOnce = true;
        }
        if(Input.GetKeyUp(KeyCode.R))
        {
            StartCoroutine(ReloadScene( SceneManager.GetActiveScene().buildIndex));
        }
        if(Input.GetKeyUp(KeyCode.Q))
        {
            StartCoroutine(ReloadScene( 0));
        }
    }
    
    IEnumerator LoadNextScene()
    {
        animator.SetTrigger("end");
        yield return new WaitForSeconds(3f);
        int nextScene = SceneManager.GetActiveScene().buildIndex + 1;
        if(nextScene >= 4)
        {
            AudioSource.PlayClipAtPoint(vectory,transform.position);
            winText.SetActive(true);
        }
        else  {SceneManager.LoadScene(nextScene); }
        
    }
    IEnumerator ReloadScene(int _index)
    {
        AudioSource.PlayClipAtPoint(reload,transform.position);
        yield return new WaitForSeconds(0.5f);
        
        SceneManager.LoadScene(_index);  
        
    }
}
