/*
 * Drives the game scripts through Program.Laden and Program.Spielen and checks what they leave
 * behind: label texts, positions, velocities, sound lines in the console output, and static flags.
 * The constructor gives each test a fresh StringWriter for Console output, clears the quit flag
 * and loads the table scene. Scene objects, Time, Input and PlayerPrefs are static and shared,
 * which is why tests run one after another. Each string passed to Spielen is one second of frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpielTests
{
	readonly StringWriter log = new StringWriter();
	static SpielStand ss => SpielStand.singleton;

	public SpielTests()
	{
		// Debug.Log writes to Console, so every "sound: ..." line from AudioSource.Play lands in
		// log.
		Console.SetOut(log);
		// A test that quits leaves the flag set, and Spielen would then run no frames.
		Application.beendet = false;
		Program.Laden(1);
	}

	static void Spielen(params string[] zeilen)
	{
		foreach (string zeile in zeilen)
		{
			Program.Spielen(zeile);
		}
	}

	/// <summary>
	/// The width is the collider's diameter, since the radius stays at 0.5.
	/// </summary>
	static void Setzen(GameObject o, float x, float y, float breite)
	{
		o.transform.localScale = new Vector3(breite, breite, 1);
		o.transform.position = new Vector3(x, y, 0);
	}

	[Fact]
	public void Titelmenü()
	{
		Program.Laden(0);
		Text text = SceneManager.objekte[0].GetComponent<Text>();
		Spielen("Vertical=-1", "Vertical=0.5");
		Assert.Equal("open\n[pini]", text.text);
		Spielen("Vertical=1", "Vertical=-0.5");
		Assert.Equal("[open]\npini", text.text);
		Spielen("Fire1");
		Assert.Contains(SceneManager.objekte, o => o.GetComponent<SpielStand>() != null);
		Program.Laden(0);
		Spielen("Vertical=-1", "Fire1");
		Assert.True(Application.beendet);
	}

	[Fact]
	public void ZielenUndSchießen()
	{
		Spielen("Horizontal=1", "Fire1");
		Assert.Equal("shots: 1", ss.label.text);
		Vector3 kurz = ss.spielerBall.transform.position - Tasche.startpos;
		Assert.Equal(0, kurz.x, 3);
		Program.Laden(1);
		Spielen("Horizontal=1", "Vertical=-1", "Fire1");
		Assert.True(ss.spielerBall.transform.position.y < kurz.y - 1);
	}

	[Fact]
	public void Ausrollen()
	{
		Spielen("Horizontal=1", "Vertical=-1", "Fire1");
		Assert.Equal(0.5f, ss.sr_stock_echter.color.a);
		Spielen("Fire1");
		Assert.Equal("shots: 1", ss.label.text);
		Assert.Equal(0, ss.spielerBall.GetComponent<Rigidbody2D>().velocity.magnitude);
		Assert.Equal(1f, ss.sr_stock_echter.color.a);
		Spielen("Fire1");
		Assert.Equal("shots: 2", ss.label.text);
	}

	[Fact]
	public void Tasten()
	{
		Spielen("F");
		Assert.True(Screen.fullScreen);
		Assert.False(Cursor.visible);
		Spielen("F", "Escape");
		Assert.False(Screen.fullScreen);
		Assert.True(Application.beendet);
		Application.beendet = false;
		Program.Laden(1);
		Spielen("N");
		Assert.Contains(SceneManager.objekte, o => o.GetComponent<TitelScript>() != null);
	}

	[Fact]
	public void Teilen()
	{
		// With both pockets gone, the hit ball can only split, not drop.
		SceneManager.objekte.RemoveAll(o => o.GetComponent<Tasche>() != null);
		Spielen("Vertical=-1", "Fire1");
		GameObject[] hälften = SceneManager.objekte.Where(o => o.tag == "ball").ToArray();
		// Each half is 0.35 wide, half of the 0.7 ball.
		Assert.All(hälften, h => Assert.Equal(0.35f, h.GetComponent<CircleCollider2D>().bounds.size.x));
		Assert.True(Math.Abs(hälften[0].transform.position.y - hälften[1].transform.position.y) > 1);
		Assert.Contains("sound: explode", log.ToString());
		Spielen("");
		Assert.All(hälften, h => Assert.Equal(0, h.GetComponent<Rigidbody2D>().velocity.magnitude));
		Program.Laden(1);
		// A ball only 0.088 wide is expected to vanish when hit rather than leave halves behind.
		Setzen(ss.bälle[0], 1.5f, 0, 0.088f);
		Spielen("Vertical=-1", "Fire1");
		Assert.DoesNotContain(SceneManager.objekte, o => o.tag == "ball");
	}

	[Fact]
	public void Abprallen()
	{
		// b starts 2 apart and moving toward a at 3; with drag 1 it covers about 1.9 in the
		// second, past the 1.3 needed to touch at a gap of 0.7.
		GameObject a = ss.bälle[0], b = GameObject.Instantiate(a);
		Setzen(a, -3, 0, 0.7f);
		Setzen(b, -1, 0, 0.7f);
		b.GetComponent<Rigidbody2D>().velocity = new Vector2(-3, 0);
		Spielen("");
		// Exactly one piece after the split means the sound played once, though the circles may
		// overlap over several frames.
		Assert.Single(log.ToString().Split("sound: blip_zwischen")[1..]);
	}

	[Fact]
	public void Taschen()
	{
		GameObject ball = ss.bälle[0], klein = GameObject.Instantiate(ball);
		// The player sits 0.2 from the lower pocket's centre and the small ball 0.3, both inside
		// the 0.75 and 0.65 reach; only the small ball is expected to go.
		Setzen(ss.spielerBall, 1.5f, -1.2f, 0.5f);
		Setzen(klein, 1.5f, -0.7f, 0.3f);
		Setzen(ball, 1.5f, 1, 1);
		Spielen("");
		Assert.Equal(-1.2f, ss.spielerBall.transform.position.y);
		Assert.DoesNotContain(klein, SceneManager.objekte);
		// Now the ball is in the lower pocket and the player in the upper one; the player is
		// expected back at Tasche.startpos with the drop sound.
		Setzen(ball, 1.5f, -0.7f, 0.5f);
		Setzen(ss.spielerBall, 1.5f, 1, 0.5f);
		log.GetStringBuilder().Clear();
		Spielen("");
		Assert.Contains(ball, SceneManager.objekte);
		Assert.Equal(Tasche.startpos, ss.spielerBall.transform.position);
		Assert.Contains("sound: drop", log.ToString());
		Setzen(ball, 1.5f, 1, 0.5f);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 3);
		Spielen("", "Fire1");
		Assert.DoesNotContain(ball, SceneManager.objekte);
		Assert.Equal("shots: 1", ss.label.text);
	}

	[Fact]
	public void Rundenende()
	{
		// A one-shot round under a stored low score of 2 is a new best; the next round ties it and
		// plays plain "won".
		PlayerPrefs.SetInt("lowscore", 2);
		Spielen("Vertical=-1", "Fire1");
		Assert.Equal("lowscore: 1", ss.label2.text);
		Assert.Contains("sound: won_highscore", log.ToString());
		Assert.DoesNotContain("sound: won\n", log.ToString());
		Program.Laden(1);
		Spielen("Vertical=-1", "Fire1");
		Assert.Contains("sound: won\n", log.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("lowscore", 999));
	}
}
