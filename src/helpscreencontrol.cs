/*
 * Runs a help tutorial that depends on the saved main task. At start it reads the current slot's
 * task value from PlayerPrefs. If that value equals HelpID, it hides every help icon and shows the
 * icon at StartId after a delay. If not, it destroys the icons and its own object. Other code
 * later calls help, helpmove or helpboss to switch the visible icon, and each of them first hides
 * all entries of helpicon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class helpscreencontrol : MonoBehaviour {

	      public GameObject[] helpicon;
	      public int num;
         [System.NonSerialized]
	      public static bool move;
         public UIPanelManager UIPM;
         public int Selid;
         public string t;
         public int HelpID;
         public int oo;
         public int StartId;
	

	public IEnumerator Start () {
	
            // The key is "MainTask" plus the slot number, so slot 2 reads "MainTask2", and a
            // missing key reads as 0.
            Selid = PlayerPrefs.GetInt("SelectP");
            t = "MainTask"+Selid;
            oo = PlayerPrefs.GetInt(t,0);
            yield return null;
            if(oo == HelpID){
                for (int i = 0; i < helpicon.Length; i++) {
						if (helpicon [i] != null) {
							helpicon [i].SetActiveRecursively (false);
						}
                }
                // The 1.5 second wait plus help's own 0.5 and 1 second waits puts the first icon
                // on screen about 3 seconds after start.
                yield return new WaitForSeconds (1.5f);
                StartCoroutine(help(StartId, true));
            }else{
                for (int i = 0; i < helpicon.Length; i++) {
						if (helpicon [i] != null) {
							Destroy (helpicon [i]);
						}
                }
                Destroy (gameObject);
            }
            
	}

	public void Update () {

	}
	public IEnumerator help(int i , bool show){
       yield return new WaitForSeconds (0.5f);
       print(i+" bang zhu "+show);
       for (var j = 0; j < helpicon.Length; j++) {
			if (helpicon [j] != null) {
				helpicon [j].SetActiveRecursively (false);
			}
       }
           	yield return new WaitForSeconds (1);
				// A negative i hides all icons and shows none.
				if (show && i >= 0) {
					print (i + " -------- " + show);
					num = i;
					helpicon [i].SetActiveRecursively (true);
				}
	}
	public IEnumerator help(int i , bool show, bool bo){
       yield return new WaitForSeconds (0.5f);
       print(i+" bang zhu "+show);
       for (var j = 0; j < helpicon.Length; j++) {
			if (helpicon [j] != null) {
				helpicon [j].SetActiveRecursively (false);
			}
       }
           	yield return new WaitForSeconds (1);
				if (show) {
					print (i + " -------- " + show);
					helpicon [i].SetActiveRecursively (true);
				}
	}
	public IEnumerator helpmove(int i , bool show){
       yield return new WaitForSeconds (0.5f);
       print(i+" bang zhu ");
      move = show;
       for (var j = 0; j < helpicon.Length; j++) {
			if (helpicon [j] != null) {
				helpicon [j].SetActiveRecursively (false);
			}
       }
       // For icon 11, helpmove shows it after about 1.5 seconds, and the help coroutine started
       // here hides and then reshows it, so it ends up set active again at about 2 seconds.
       if (i == 11) {
       	StartCoroutine(help(11, true));
       }
           	yield return new WaitForSeconds (1);
				    if (show) {
					    num = i;
					    helpicon [i].SetActiveRecursively (true);
				    }
            // MoveForward is called once every 1.2 seconds until move turns false.
            while(move){
               UIPM.MoveForward();
               yield return new WaitForSeconds (1.2f);
            }
	}
	public void helpboss(int i , bool show , float scale){
		print (i + " bang zhu " + Time.timeScale);
		// timeScale is reset to 1 first, so a call with show false leaves the game at normal
		// speed; with show true it is then set to scale.
		if (Time.timeScale != 1)
			Time.timeScale = 1;
		for (var j = 0; j < helpicon.Length; j++) {
			if (helpicon [j] != null) {
				helpicon [j].SetActiveRecursively (false);
			}
		}
			if (show) {
				Time.timeScale = scale;
				helpicon [i].SetActiveRecursively (true);
			}
	}
}
