using UnityEngine;

/// <summary>
/// Card tile that flips on Gira, stays fixed after Bloquea and flies off after Finaliza; while not
/// turning it rocks slowly around X.
/// </summary>
public class ficha : MonoBehaviour {
 
	 //nos dara el sentido en el que se estará moviendo el objeto en el eje X
	private bool sentido = false;
	
	//Almacenamos la rotacion que tenia justo al empezar
	Quaternion inic;
	Quaternion Posgiro;
	bool Girado;
	Vector3 Posini;
	bool Girando;
	public bool Bloqueada;
	bool Final;
	float VelEscape;
	Vector3 DestinoFinal;

	//inicializamos todas las variables y efectos
	void Start ()
	{
		 //primero rotamos el plano de la base de la ficha, para que la foto quede vertical
		transform.Rotate(new Vector3(0,180,180));
		
		//guardamos los valores de las posiciones, ya que partiremos de ellos cuando giremos
		inic = transform.localRotation;
		Girado = false;
		Posini = transform.position;
		Girando = false;
		Bloqueada=false;
		Final=false;
	}
	
	public void Bloquea()
	{
		Bloqueada = true;
	}
	
	public void Finaliza()
	{
		// Each tile gets its own speed (0.5 to 3) and a target high above the board (y = 11), so
		// the tiles scatter unevenly.
		VelEscape = Random.Range(0.5f,3f);
		DestinoFinal.Set(Random.Range(-8,8),11,Random.Range(-5,5));
		Final=true;
	}
	//Envia el mensaje para girar la ficha
	public void Gira()
	{
		if (Bloqueada==true)
			return;
			
		if (Girado==true)
		{
			Girado = false;
			Girando = true;
		}
		else
		{
			Posgiro.Set(0,180,0,0);
			Vector3 a = transform.position;
			// Dropping to y = -0.15 here lets the lerp in Update bring it back to Posini, giving a
			// small press-and-return.
			a.y = -0.15f;
			transform.position = a;
			Girado = true;
			Girando = true;		
		}
	}
	
	void Update ()
	{
		if (Final==true)
		{
			transform.position = Vector3.Lerp(transform.position,DestinoFinal,VelEscape*Time.deltaTime);
			transform.Rotate(0,0,50*Time.deltaTime);
			return;
		}
		
		if (Girado == true)
		{
            transform.position = Vector3.Lerp(transform.position, Posini, 10 * Time.deltaTime);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Posgiro, 0.1f * Time.deltaTime);
		}
		else
		{
			if (Girando==true)
			{
				transform.localRotation = Quaternion.Lerp(transform.localRotation, inic, 8f * Time.deltaTime);
				// Girando clears only once the rotation is back at inic; until then the idle
				// rocking stays off.
				if (transform.localRotation==inic)
				{
					Girando = false;
				}
			}
		}
		
          //colocamos la animación giro de sensacion de vida
		if (Girando == false)
		{
			Quaternion v = transform.localRotation;
			
			if (sentido==false)
			{
				v.x += 0.05f*Time.deltaTime;
				transform.localRotation = v;
				// Rocking swings between inic.x - 0.04 and inic.x + 0.04 at 0.05 per second, about
				// 1.6 s from one limit to the other.
				if (v.x > inic.x + 0.04f)
				{
					sentido = true;
				}
			}
			else
			{
				v.x -= 0.05f*Time.deltaTime;
				transform.localRotation = v;
				if (v.x < inic.x - 0.04f)
				{
					sentido = false;
				}
			}
		}
		
	}
}
