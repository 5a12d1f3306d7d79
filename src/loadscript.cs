using UnityEngine;

public class loadscript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// Restores normal time in case an earlier scene left the game paused.
		Time.timeScale = 1;
		Invoke ("next", 2f);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void next(){
		Application.LoadLevel (1);
	}
}
