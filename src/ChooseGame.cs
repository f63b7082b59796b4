/*
 * Menu handlers that pick a game mode and load its scene, showing a loading text first when tex is
 * set. The two networked modes disconnect, store a map name under "LanName" and load scene 17. The
 * single-player modes set SpawnPrefab2's cooper flag, clear saved level points, store Loaded01
 * under "Loaded" and load Levelnum.
 */
using UnityEngine ;

[System.Serializable]
public class ChooseGame : MonoBehaviour
{
    public int Levelnum;
    public int Loaded01;
    public int Loaded02;
    public SpriteText tex;
    public void Update ()
    {
    }
    public void duizhan ()
    {
        if (tex != null) 
            tex.Text = "Now Loading ...";
        // The disconnect runs before the map name is saved and scene 17 is loaded.
        Network.Disconnect();
        PlayerPrefs.SetString("LanName", "VSmap");
        Application.LoadLevel(17);
    }
    public void hezuo ()
    {
        if (tex != null) 
            tex.Text = "Now Loading ...";
        Network.Disconnect();
        PlayerPrefs.SetString("LanName", "HZmap");
        Application.LoadLevel(17);
    }
    public void danren ()
    {
        if (tex != null) 
            tex.Text = "Now Loading ...";
        SpawnPrefab2.cooper = false;
        // Deletes the keys "5LevelPoint" to "27LevelPoint"; 28 is excluded.
        for (int i = 5; i < 28; i++) {
            PlayerPrefs.DeleteKey(i + "LevelPoint");
        }
        PlayerPrefs.SetInt("Loaded", Loaded01);
        Application.LoadLevel(Levelnum);
    }
    public void fushou ()
    {
        if (tex != null) 
            tex.Text = "Now Loading ...";
        // Same as danren, except that cooper is set to true and PetSelect is reset to 0.
        SpawnPrefab2.cooper = true;
        SpawnPrefab2.PetSelect = 0;
        for (int i = 5; i < 28; i++) {
            PlayerPrefs.DeleteKey(i + "LevelPoint");
        }
        PlayerPrefs.SetInt("Loaded", Loaded01);
        Application.LoadLevel(Levelnum);
        print( "dai fu shou" );
    }
    public void back ()
    {
        if (tex != null) 
            tex.Text = "Now Loading ...";
        // Returns to scene 1, keeping network state and saved keys as they are.
        Application.LoadLevel(1);
    }
}
