/*
 * Runs a two-entry title menu. Vertical input picks the entry and redraws the text. Fire1 either
 * loads scene 1 or quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitelScript : MonoBehaviour
{
	public Text text;
	public int ausgewählt;

	private void stelldar()
    {
		string anzeige = "";
        // Any value other than 0 or 1 leaves the text empty.
        switch(ausgewählt)
        {
			case 0:
				anzeige = "[open]\npini";
				break;
			case 1:
				anzeige = "open\n[pini]";
				break;
		}

		text.text = anzeige;
    }

	private void Start()
	{
		stelldar();
	}

	private void Update()
	{
		// Holding up or down keeps reassigning and redrawing the selection every frame.
		if(Input.GetAxis("Vertical") > 0.5f)
        {
			ausgewählt = 0;
			stelldar();
		}
		if (Input.GetAxis("Vertical") < -0.5f)
		{
			ausgewählt = 1;
			stelldar();
		}
		if (Input.GetButtonDown("Fire1"))
        {
			if(ausgewählt == 0)
            {
				Application.LoadLevel(1);
			}
			else
            {
				Application.Quit();
            }
        }
	}
}
