/*
 * Keeps a static score, set to zero on Awake, and writes it into two Text labels on every GUI
 * pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	public static int score;
	
	private Text text;
	
	public Text scoreText;
	public Text scoreAdText;
	private void Awake () {
		score = 0;
	}
	private void OnGUI(){
		scoreText.text = string.Empty + score;
		scoreAdText.text = string.Empty + score;
	}
}
