/*
 * Enemy that tracks its distance to the "unitychan" player and plays an attack animation at most
 * once every timeBetweenAttacks seconds while close. TakeDamage lowers its health, knocks it away
 * from the player and awards points. At zero health it dies, floats upward, is destroyed after 4 s
 * and lowers the manager's enemy count.
 */
using UnityEngine;

public class MueveZombie : MonoBehaviour
{
    Transform player;               // Reference to the player's position.
 Rigidbody rbody;
    Animation anim;
    bool playerInRange;             // Whether player is within the trigger collider and can be attacked.
    float timer;                    // Timer for counting up to the next attack.

    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.
    public AudioClip SAtaque;
    public AudioClip sMuere;
    public AudioClip Recibe;
    private float distancia;
    bool isDead;
    int currentHealth = 100;
    void Awake()
    {
        player = GameObject.Find("unitychan").transform;

        anim = GetComponent<Animation>();

        rbody = GetComponent<Rigidbody>();
    }

	void Update ()
	{
        // A dead enemy only rises 2 units per second until Destroy removes it.
        if (isDead)
        {
            Vector3 posH = transform.position;
            posH.y += Time.deltaTime * 2;
            transform.position = posH;
            return;
        }
        distancia =  (player.position - transform.position).magnitude;

		timer += Time.deltaTime;

		if(timer >= timeBetweenAttacks && playerInRange)
		{
			Attack ();
		}

		// Separate thresholds, entering below 1.5 and leaving above 1.7, keep playerInRange from
		// flickering at the edge; between them it keeps its previous value.
		if(distancia <1.5f)
            playerInRange = true;
        else if(distancia>1.7f)
            playerInRange = false;


    }

    void Attack ()
    {
        timer = 0f;
        anim.Stop();
        anim.Play("attack");
    }
    public void TakeDamage (int amount)
    {
        if (isDead)
            return;
        // Resetting timer delays the next attack by a full interval after each hit.
        timer = 0;

        currentHealth -= amount;
        GetComponent<AudioSource>().PlayOneShot(SAtaque);
        



        Vector3 dir = (player.position - transform.position);
        // Points from the player through the zombie with magnitude 80, applied as an impulse that
        // pushes it away.
        dir = -dir.normalized * 80;
       
          transform.GetComponent<Rigidbody>().AddForce(dir, ForceMode.Impulse);

        GameObject.Find("unitychan").GetComponent<chanentrena>().SendMessage("RecibePuntos", 2);
        anim.Play("gethit", PlayMode.StopAll);
        

        if (currentHealth <= 0)
        {
            Death();
        }
    }
    void Death()
    {
        isDead = true;
        GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.1f);
        GetComponent<AudioSource>().PlayOneShot(sMuere);
        GetComponent<CapsuleCollider>().isTrigger = true;
        GameObject.Find("unitychan").GetComponent<chanentrena>().SendMessage("RecibePuntos", 50);
        anim.Play("die");

        
        Destroy(gameObject, 4f);
        EnemigosManager.Numero--;
        if (EnemigosManager.Numero < 0) EnemigosManager.Numero = 0;
        
    }
}
