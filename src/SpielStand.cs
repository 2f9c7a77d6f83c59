/*
 * Holds the game state and drives the cue. Start sets the static singleton that the collider and
 * pocket scripts call, and caches the rigidbodies of the balls. Each frame Update rotates the cue,
 * checks whether anything is still moving, and only when all balls have stopped lets the player
 * pull back and shoot. The ball count rises on splits and falls on pockets and destroyed balls.
 * When it reaches zero, the shot count is compared with the stored lowscore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpielStand : MonoBehaviour
{
	public AudioSource won, won_highscore, blip, blip_zwischen, explode, cue, drop;
	public float rot_bewegung_geschwindigkeit = 1f, stock_bewegung_geschwindigkeit = 1f, schlag_stärke = 0.5f;
	public List<GameObject> bälle;
	public GameObject spielerBall, stock_fokus, stock_echt;
	public SpriteRenderer sr_stock_echter;
	public List<Rigidbody2D> rb_bälle;
	private Rigidbody2D rb_spielerBall;

	/// <summary>
	/// Starts at one, and DecrementBallZahl ends the game when it reaches zero.
	/// </summary>
	private int ball_zahl = 1;
	public int score;
	public Text label, label2;

	public bool bewegt(Rigidbody2D rb)
    {
		return rb.velocity.sqrMagnitude < 1f;
    }
	const float maxv = 1.5f;
	public static SpielStand singleton;

    /// <summary>
    /// Builds a number word by greedy subtraction of 100, 20, 5, 2 and 1, e.g. 27 gives "mute luka
    /// tu". For zero or a negative number it returns "ala".
    /// </summary>
    private string nimi_nanpa_tan_nanpa(int n)
    {
		string sitelen = "ala";
		while(n >= 100)
        {
			n -= 100;
			if(sitelen == "ala")
				sitelen = "ale";
			else
				sitelen += " ale";
		}
		while (n >= 20)
		{
			n -= 20;
			if (sitelen == "ala")
				sitelen = "mute";
			else
				sitelen += " mute";
		}
		while (n >= 5)
		{
			n -= 5;
			if (sitelen == "ala")
				sitelen = "luka";
			else
				sitelen += " luka";
		}
		while (n >= 2)
		{
			n -= 2;
			if (sitelen == "ala")
				sitelen = "tu";
			else
				sitelen += " tu";
		}
		while (n >= 1)
		{
			n--;
			if (sitelen == "ala")
				sitelen = "wan";
			else
				sitelen += " wan";
		}
		return sitelen;
	}

	/// <summary>
	/// Returns true if any ball is moving with a squared speed of at least maxv. Slower balls are
	/// stopped outright so play settles. Destroyed entries test false and are skipped.
	/// </summary>
	private bool sgibtBewegungen()
    {
		bool t = false;
		for (int i = 0; i < rb_bälle.Count; i++)
		{
			Rigidbody2D e = rb_bälle[i];
			if (!e)
				continue;
			if (e.velocity.sqrMagnitude >= maxv)
			{
				t = true;
			}
			else
			{
				e.velocity = Vector3.zero;
			}
		}

		if (rb_spielerBall.velocity.sqrMagnitude >= maxv)
		{
			t = true;
		}
		else
		{
			rb_spielerBall.velocity = Vector3.zero;
		}
		return t;
    }

	

    public static void IncrementBallZahl()
    {
		singleton.ball_zahl++;
    }

	public static void DecrementBallZahl()
	{
		singleton.ball_zahl--;
		if (singleton.ball_zahl > 0)
			return;
		// Score counts shots, so fewer is better; 999 is the default when nothing is stored yet.
		if(PlayerPrefs.GetInt("lowscore", 999) > singleton.score)
        {
			PlayerPrefs.SetInt("lowscore", singleton.score);
			singleton.label2.text = "lowscore: " + singleton.score;
			singleton.won_highscore.Play();
		} else
        {
			singleton.won.Play();
		}
	}

	private void Start()
	{
        singleton = this;
        ball_zahl = 1;
		rb_bälle = new List<Rigidbody2D>(bälle.Count);
		for (int i = 0; i< bälle.Count; i++)
		{
			rb_bälle.Add(bälle[i].GetComponent<Rigidbody2D>());
		}
		rb_spielerBall = spielerBall.GetComponent<Rigidbody2D>();
		label.text = "shots: " + score;
		label2.text = "lowscore: " + PlayerPrefs.GetInt("lowscore", 999);
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.N))
        {
			Application.LoadLevel(0);
        }
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			Application.Quit();

			return;
		}
		if (Input.GetKeyDown(KeyCode.F))
		{
			Screen.fullScreen = !Screen.fullScreen;
			Cursor.visible = false;
		}

		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		stock_fokus.transform.Rotate(Vector3.forward, Time.deltaTime * x * rot_bewegung_geschwindigkeit, Space.World);
		// While balls move, the cue is pushed out and drawn half transparent, and shooting is
		// blocked.
		if (sgibtBewegungen())
		{
			Vector3 x_stock_echt = stock_echt.transform.localPosition;
			x_stock_echt.x = 0.15f;
			stock_echt.transform.localPosition = x_stock_echt;
			sr_stock_echter.color = new Color(1f, 1f, 1f, 0.5f);
		}
		else
		{
			sr_stock_echter.color = new Color(1f, 1f, 1f, 1f);

			Vector3 posneu = spielerBall.transform.position;
			posneu.z = 0;
			stock_fokus.transform.position = posneu;
			stock_echt.SetActive(true);
			Vector3 x_stock_echt = stock_echt.transform.localPosition;
			// The pull-back distance is the negated local x, kept in 0 to 1; vertical input
			// shortens or lengthens it.
			x_stock_echt.x = -Mathf.Clamp01(-x_stock_echt.x - stock_bewegung_geschwindigkeit * Time.deltaTime * y);
			stock_echt.transform.localPosition = x_stock_echt;

			if (Input.GetButtonDown("Fire1"))
			{
				score++;
				label.text = "shots: " + score;

				singleton.cue.Play();
				Vector3 dir = -stock_echt.transform.right;
				// Pull-back makes 1 - x range from 1 to 2. With strength 0.5 and x = -0.5: 0.75,
				// then (0.75 - 0.2) * 5 + 0.2 = 2.95.
				float init_force = schlag_stärke * (1f - x_stock_echt.x);
				init_force = (init_force - 0.2f) * 5f + 0.2f;
				Debug.Log("init_force = " + init_force);
				rb_spielerBall.AddForce(dir * init_force, ForceMode2D.Impulse);
			}
		}
	}
}
