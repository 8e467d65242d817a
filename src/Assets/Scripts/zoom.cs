using UnityEngine;

public class zoom : MonoBehaviour
{
    public float zoomSize;
    
    public bool moving;
    Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnMouseDown() 
    {
        Vector2 orgSize = gameObject.transform.localScale;
        // The press multiplies and the release divides, so scale returns, e.g. 1 × 1.2 = 1.2, then
        // 1.2 / 1.2 = 1. zoomSize must not be zero.
        gameObject.transform.localScale = new Vector2( orgSize.x*zoomSize,orgSize.y*zoomSize);
    }
    private void OnMouseUp() 
    {
        Vector2 orgSize = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector2( orgSize.x/zoomSize,orgSize.y/zoomSize);
    }

}
