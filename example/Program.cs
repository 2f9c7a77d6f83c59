// The start: does the engine's part. It builds scene 0 (title) and scene 1 (table) in code, as
// the editor's scenes would hold them, and plays one second of frames for each line typed.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Scene 0 is built before any input is read; each line then runs one second of frames and
		// prints every text and every rolling body.
		Laden(0);
		string zeile;
		while (!Application.beendet && (zeile = Console.ReadLine()) != null)
		{
			Spielen(zeile);
			foreach (GameObject o in SceneManager.objekte)
			{
				Text text = o.GetComponent<Text>();
				if (text != null)
				{
					Console.WriteLine(text.text);
				}
				else if (o.GetComponent<Rigidbody2D>() != null)
				{
					// Width is the collider's diameter, localScale.x times twice the radius, so a
					// ball made by Kreis with breite 0.7 prints 0.7.
					Console.WriteLine($"{o.tag} at ({o.transform.position.x:0.00}, {o.transform.position.y:0.00}), width {o.GetComponent<CircleCollider2D>().bounds.size.x:0.###}");
				}
			}
			Console.WriteLine($"full screen: {Screen.fullScreen}, cursor shown: {Cursor.visible}");
		}
	}

	public static void Laden(int index)
	{
		// GameObject's constructor adds itself to this list, so clearing first leaves only the new
		// scene's objects, and clearing the request stops Spielen from loading again.
		SceneManager.objekte.Clear();
		SceneManager.angefordert = null;
		if (index == 0)
		{
			GameObject titel = new GameObject("titel");
			titel.AddComponent<TitelScript>().text = titel.AddComponent<Text>();
		}
		else
		{
			SpielStand ss = new GameObject("spielstand").AddComponent<SpielStand>();
			// Each public AudioSource field gets its own object named after the field, so playing
			// it logs "sound: " plus that name.
			foreach (FieldInfo feld in typeof(SpielStand).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			{
				feld.SetValue(ss, new GameObject(feld.Name).AddComponent<AudioSource>());
			}
			ss.label = new GameObject("label").AddComponent<Text>();
			ss.label2 = new GameObject("label2").AddComponent<Text>();
			ss.spielerBall = Kreis("spieler", Tasche.startpos, 0.5f).gameObject;
			ss.spielerBall.AddComponent<BallKollider>();
			ss.bälle = new List<GameObject> { Kreis("ball", new Vector3(1.5f, 0, 0), 0.7f).gameObject };
			ss.bälle[0].AddComponent<OtherBallKollider>();
			// Two trigger pockets of width 1 at (1.5, 1) and (1.5, -1); only the lower one has
			// klein set.
			foreach (bool klein in new[] { false, true })
			{
				CircleCollider2D tasche = Kreis("tasche", new Vector3(1.5f, klein ? -1f : 1f, 0), 1f);
				tasche.isTrigger = true;
				Tasche t = tasche.gameObject.AddComponent<Tasche>();
				t.ss = ss;
				t.klein = klein;
			}
			ss.stock_fokus = new GameObject("stock_fokus");
			ss.stock_echt = new GameObject("stock_echt");
			// The parenting makes the cue's position and direction follow the turn of the focus
			// object.
			ss.stock_echt.transform.parent = ss.stock_fokus.transform;
			ss.sr_stock_echter = ss.stock_echt.AddComponent<SpriteRenderer>();
			ss.rot_bewegung_geschwindigkeit = 90f;
		}
		// A copy is walked because Start may add or destroy objects, and changing a List during
		// foreach throws.
		foreach (GameObject o in SceneManager.objekte.ToArray())
		{
			o.SendMessage("Start");
		}
	}

	static CircleCollider2D Kreis(string tag, Vector3 position, float breite)
	{
		GameObject o = new GameObject(tag) { tag = tag };
		o.transform.position = position;
		o.transform.localScale = new Vector3(breite, breite, 1);
		if (tag != "tasche")
		{
			o.AddComponent<Rigidbody2D>().drag = 1f;
		}
		return o.AddComponent<CircleCollider2D>();
	}

	public static void Spielen(string zeile)
	{
		string[] wörter = zeile.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Words with '=' are axes held for the whole second, e.g. "Horizontal=1 Fire1" sets
		// Horizontal to 1; a repeated axis name makes ToDictionary throw.
		Input.achsen = wörter.Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0], w => float.Parse(w.Split('=')[1], CultureInfo.InvariantCulture));
		Time.deltaTime = 0.02f;
		for (int i = 0; i < 50 && !Application.beendet; i++)
		{
			// Other words count as pressed in the first frame only, so each line gives one
			// button-down.
			Input.gedrückt = i == 0 ? wörter.Where(w => !w.Contains('=')).ToHashSet() : new HashSet<string>();
			Time.time += Time.deltaTime;
			Physics2D.Simulate(Time.deltaTime);
			foreach (GameObject o in SceneManager.objekte.ToArray())
			{
				o.SendMessage("Update");
			}
			// The scene change comes after every Update of this frame; the remaining frames of the
			// line run in the new scene.
			if (SceneManager.angefordert != null)
			{
				Laden(SceneManager.angefordert.Value);
			}
		}
	}
}
