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
            // The Vector2 cast drops z, so dragging puts the object at z = 0.
            var mousePos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
            transform.position = mousePos;
            
        }
    }
    private void OnMouseDown() {
        AudioSource.PlayClipAtPoint(clickSound,transform.position);
        mouseDrag =true;
        // Keeps the grab point under the cursor so the object doesn't snap its center to the
        // mouse.
        offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);

    }
    private void OnMouseUp() {
        mouseDrag=false;
    }
}
