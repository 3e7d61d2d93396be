/*
 * Bouncing player: every collision marks it grounded and jumps it again with a fixed upward force.
 * Update cancels horizontal velocity and moves it sideways by device tilt, clamped between x -6
 * and 6. Movi tracks the rising, falling and landed phases so the landing animation plays once per
 * fall.
 */
using UnityEngine;

public class Playermovement : MonoBehaviour {
    private bool isGrounded;
    public AudioClip Salta;
    int Movi;
    public Animator anim; //animaciones
    public float movementSpeed = 5.0f;

    void OnCollisionStay(Collision hit)
    {

    }
    void OnCollisionEnter(Collision hit)
    {
       
      Debug.Log(hit.gameObject.name);  
        

       anim.CrossFade("Salta", 0.2f);

        isGrounded = true;
       Jump();
    }

    void Update()
    {
        // Keeps only vertical velocity, so sideways motion comes solely from the Translate below.
        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
        if (GetComponent<Rigidbody>().velocity.y > 0)
        {
            Movi = 1;
        }
        // Movi becomes 1 while rising and 2 on the first falling frame, so Aterriza plays once; an
        // exact zero vertical velocity later returns it to 0.
        if (GetComponent<Rigidbody>().velocity.y < 0 && Movi==1)
        {
            Movi = 2;
            Debug.Log("Abre aleta...");
            anim.CrossFade("Aterriza", 0.2f);
        }
        if (Movi == 2) 
        {
            if (GetComponent<Rigidbody>().velocity.y == 0) 
            {
                Movi = 0;
                
            }
                
        }


        transform.Translate(Input.acceleration.x * Time.deltaTime * movementSpeed, 0, 0);
        if (transform.position.x < -6)
        {
            Vector3 pp = transform.position;
            pp.x = -6;
            transform.position = pp;
        }
        if (transform.position.x > 6)
        {
            Vector3 pp = transform.position;
            pp.x = 6;
            transform.position = pp;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (isGrounded)
                Jump();
        }
    }

    void Jump()
    {
        if (!isGrounded)
            return;

        isGrounded = false;
        GetComponent<AudioSource>().PlayOneShot(Salta);
        // Clearing velocity first makes every jump start from rest with the same push.
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        GetComponent<Rigidbody>().AddForce(new Vector3(0, 700, 0), ForceMode.Force);
    }

    void FixedUpdate()
    {

    }
}
