/*
 * Spawns four enemies at start, one at each of the first four spawn points. After that, every
 * spawnTime seconds it adds one more while the shared static Numero count of live enemies is below
 * four; MueveZombie lowers Numero on each death.
 */
using UnityEngine;

public class EnemigosManager : MonoBehaviour
{
    public GameObject enemy;                
    public float spawnTime = 10f;           
    public Transform[] spawnPoints;         
    public static int Numero;                     
    int cual;                                   

    void Start ()
    {
        Instantiate(enemy, spawnPoints[0].position, spawnPoints[0].rotation);
        Instantiate(enemy, spawnPoints[1].position, spawnPoints[1].rotation);
        Instantiate(enemy, spawnPoints[2].position, spawnPoints[2].rotation);
        Instantiate(enemy, spawnPoints[3].position, spawnPoints[3].rotation);
        InvokeRepeating ("Spawn", spawnTime, spawnTime);
        Numero = 4;
        cual = 0; 
    }

    void Spawn ()
	{
        // Numero is 4 right after Start, so no refill happens until a death lowers it.
        if (Numero > 3) return;               

        Instantiate(enemy, spawnPoints[cual].position, spawnPoints[cual].rotation);

        cual++; 

        // Cycles through spawn points 0 to 3, so the fifth refill goes back to point 0.
        if (cual > 3) cual = 0;
        Numero++;
    }
}
