/*
 * A draggable key that tilts to -90 degrees while held. On release, it tries the first collider on
 * clockLayer within keyRadius of keyPos. A hit calls OpenClock with keyId and leaves the key
 * tilted; a miss plays the drop sound and eases the key back to its starting z rotation.
 */
using UnityEngine;

public class key : MonoBehaviour
{       
        BoxCollider2D box2D;
        public Transform keyPos;
        public float keyRadius;
        public LayerMask clockLayer;
        public int keyId;
        bool mouseDrag;
        Vector2 offset;
        public AudioClip clickSound;
        public AudioClip dropSound;
        Animator animator;
        public GameObject keyImage;

        Quaternion originRotation;
        public bool moveable = true;
        Quaternion targetRotation;

    // Start is called before the first frame update
        void Start()
        {
            animator = GetComponent<Animator>();
            // Keeps only the z angle, so the return rotation stays a flat 2D turn.
            originRotation = Quaternion.Euler(0,0,transform.rotation.eulerAngles.z);
            targetRotation = originRotation;
            box2D = GetComponent<BoxCollider2D>();
            // A key placed with moveable false has its collider switched off, so it ignores mouse
            // clicks until SetMove enables it.
            if(moveable == false)
            {
                box2D.enabled = false;
                animator.SetBool("wave",false);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if(mouseDrag)
            {
                var mousePos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
                transform.position = mousePos;
                
            }

            // Half the remaining rotation is applied each frame, so turns settle within a few
            // frames.
            transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,0.5f);
        }
        private void OnDrawGizmosSelected() 
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(keyPos.position,keyRadius);
        }
        private void OnMouseDown() {
            // Raised to 10 while held so the key draws above the others; release sets it back to
            // 5.
            keyImage.GetComponent<SpriteRenderer>().sortingOrder = 10;
            AudioSource.PlayClipAtPoint(clickSound,transform.position);
            Debug.Log("mouse down");
            mouseDrag =true;
            offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            animator.SetBool("wave",false);
            targetRotation = Quaternion.Euler(0,0,-90);

        }
        private void OnMouseUp() {
            keyImage.GetComponent<SpriteRenderer>().sortingOrder = 5;
            Debug.Log("mouse up");
            mouseDrag=false;
            if(Physics2D.OverlapCircle(keyPos.position,keyRadius,clockLayer))
            {
                Physics2D.OverlapCircle(keyPos.position,keyRadius,clockLayer).GetComponent<clock>().OpenClock(keyId);
            }else 
            {
                AudioSource.PlayClipAtPoint(dropSound,transform.position);
                targetRotation = originRotation;
            }
            // The wave animation resumes after either outcome.
            animator.SetBool("wave" ,true);    
        }
        public void SetMove()
        {
            moveable = true;
            box2D.enabled = true;
            animator.SetBool("wave",true);
            // The sprite is no longer clipped by any mask once the key is freed.
            keyImage.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;

        }
}
