/*
 * Fetches an ad from a web server through a chain of downloads and shows it as a clickable
 * GUITexture. Start launches getTexture, which first reads a link text. If that text has a
 * nine-character marker at offset 30, getTexture hands over to get2, which runs the same chain
 * against a second set of URLs. Each chain fetches the link, the image, the name text and the
 * description text in that order. It stops at the first download error, which leaves the texture
 * hidden and "Loading..." on screen. Update reacts to clicks only after a chain has finished and
 * set can.
 */
using UnityEngine; 
using System; 
using System.Collections; 
[System.Serializable]
public class WWWTexture : MonoBehaviour 
{ 
    bool can; 
    Vector3 pos; 
    string adLink; 
    public SpriteText wenzi;
    public SpriteText wenzi1;
    public SpriteText Loading;
    /// <summary>
    /// Keeps getTexture from running twice if Start is called again; get2 has no such guard.
    /// </summary>
    bool started;
    public void Start() 
    { 
        StartCoroutine(getTexture()); 
    } 
IEnumerator getTexture() 
    { 
    if(started)yield break;
    started=true;
    print("33333");
	Loading.Text="Loading...";
	// The texture stays hidden until every download below has succeeded.
	GetComponent<GUITexture>().enabled=false;
      string url2 = "http://adserver.example/ad/Adurl.htm"; 
WWW www2 = new WWW(url2); 
yield return www2; 
if(!string.IsNullOrEmpty(www2.error)) { 
  print("cuo wu 1");
  yield break; 
  // something didn't work 
} 
      adLink= www2.text;

// The marker is characters 30 to 38; a link text shorter than 39 characters has none.
string mark=adLink.Length>=39?adLink.Substring(30,9):string.Empty;
print(mark);
// On a match the rest of this chain is skipped and get2 runs instead, so adLink and the texture
// come from the second URL set.
if(mark=="XXXXXXXXX")
	{
	StartCoroutine(get2());
	yield break;
	}
     
	  string url = "http://adserver.example/ad/biao.png"; 
WWW www = new WWW(url); 
yield return www; 
if(!string.IsNullOrEmpty(www.error)) { 
  print("cuo wu 1");
  yield break; 
  // something didn't work 
} 


   
   // The image is assigned before the text downloads finish, but it stays invisible because the
   // component is still disabled.
   guiTexture.texture= www.texture; 






      string url1 = "http://adserver.example/ad/Adname.htm"; 
WWW www1 = new WWW(url1); 
yield return www1; 
if(!string.IsNullOrEmpty(www1.error)) { 
  print("cuo wu 2"); 
  yield break; 
  // something didn't work 
} 


	   string url3 = "http://adserver.example/ad/Adjianjie.htm"; 
WWW www3 = new WWW(url3); 
yield return www3; 
if(!string.IsNullOrEmpty(www3.error)) 
{ print("cuo wu 3"); 
 yield break; 
  // something didn't work 
} 
wenzi1.Text= www3.text;
Loading.Text=string.Empty;
// can is set only after all downloads succeed, so clicks made while loading are ignored.
can=true;
GetComponent<GUITexture>().enabled=true;
 wenzi.Text= www1.text;


      
    }


/// <summary>
/// Works like getTexture but uses the second URL set and has no started guard or marker check.
/// </summary>
IEnumerator get2()
	{
    print("2222");
	Loading.Text="Loading...";
	GetComponent<GUITexture>().enabled=false;
      string url2 = "http://adserver.example/ad/Adurl2.htm"; 
WWW www2 = new WWW(url2); 
yield return www2; 
if(!string.IsNullOrEmpty(www2.error)) { 
  print("cuo wu 1");
  yield break; 
  // something didn't work 
} 
      adLink= www2.text;




     
	  string url = "http://adserver.example/ad/biao2.png"; 
WWW www = new WWW(url); 
yield return www; 
if(!string.IsNullOrEmpty(www.error)) { 
  print("cuo wu 1");
  yield break; 
  // something didn't work 
} 


   
   guiTexture.texture= www.texture; 






      string url1 = "http://adserver.example/ad/Adname2.htm"; 
WWW www1 = new WWW(url1); 
yield return www1; 
if(!string.IsNullOrEmpty(www1.error)) { 
  print("cuo wu 2"); 
  yield break; 
  // something didn't work 
} 


	   string url3 = "http://adserver.example/ad/Adjianjie2.htm"; 
WWW www3 = new WWW(url3); 
yield return www3; 
if(!string.IsNullOrEmpty(www3.error)) 
{ print("cuo wu 3"); 
 yield break; 
  // something didn't work 
} 
wenzi1.Text= www3.text;
Loading.Text=string.Empty;
can=true;
GetComponent<GUITexture>().enabled=true;
 wenzi.Text= www1.text;




	}


public void Update() 
    { 
    if(can) { 
         pos= Input.mousePosition; 
    if(Input.GetMouseButtonDown(0)) 
    { 
        // GetScreenRect and Input.mousePosition both use screen pixels with the origin at
        // bottom-left, so the click position can be tested directly.
        if(guiTexture.GetScreenRect().Contains(pos)) 
        { 
          print(adLink); 
        if(IsWebLink(adLink))
        Application.OpenURL(adLink);
        } 
        } 
        } 
    } 

private static bool IsWebLink(string link)
    {
    if(string.IsNullOrEmpty(link)) return false;
    Uri uri;
    if(!Uri.TryCreate(link.Trim(), UriKind.Absolute, out uri)) return false;
    return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
    }
} 
