using UnityEngine;

public class drag : MonoBehaviour
{
    bool mouseDrag;
    Vector2 offset;
    public AudioClip clickSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(mouseDrag)
        {
            Vector2 objectPosition = Camera.main.WorldToScreenPoint(transform.position);
            Vector2  Distance = new Vector3(Input.mousePosition.x,Input.mousePosition.y);
            var mousePos = (Vector2)Camera.main.ScreenToWorldPoint(Distance) + offset;
            transform.position = mousePos;
            
        }
    }
    private void OnMouseDown() {
        AudioSource.PlayClipAtPoint(clickSound,transform.position);
        mouseDrag =true;
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x,Input.mousePosition.y));

    }
    private void OnMouseUp() {
        mouseDrag=false;
    }
}
