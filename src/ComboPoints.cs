/*
 * Shows combo and XP feedback. GetCombo displays the combo count and moves its panel forward.
 * MoveCombo shows "+ N XP", stores N and starts a second panel moving. Update then watches the
 * moving number's transform in two stages: first its scale, then its height. When the height stage
 * ends, the points are sent to target through SendMessage("adds") and both displays are hidden.
 */
using UnityEngine ;

[System.Serializable]
public class ComboPoints : MonoBehaviour
{
    public GameObject[] numge;
    public GameObject[] numshi;
    public GameObject[] numbai;
    public GameObject[] fenge;
    public GameObject[] fenshi;
    public GameObject[] fenbai;
    public GameObject[] fenqian;
    public GameObject parge;
    public GameObject parshi;
    public GameObject parbai;
    public GameObject jiahao;
    public GameObject[] jiahaoNum;
    public GameObject pargef;
    public GameObject parshif;
    public GameObject parbaif;
    public GameObject parqianf;
    public GameObject target;
    public GameObject pichit;
    public GameObject picjia;
    public bool not;
    public UIPanelManager PanelGet;
    public UIPanelManager PanelMove;
    public Transform fennum;
    public GameObject UIPobj;
    public bool beng;
    public bool canMove;
    public hitsss hits;
    public bool fenMove;
    public bool jiafen;
    public int points;
    public SpriteText numText;
    public GameObject numObj;
    public SpriteText PointText;
    public void Awake ()
    {
        numObj.SetActiveRecursively(false);
        PointText.gameObject.active = false;
    }
    public void Start ()
    {
    }
    public void Update ()
    {
        if (fenMove) {
            // Stage one ends once the x scale reaches 0.9343588; the panel is then moved back and
            // stage two starts.
            if (!(fennum.localScale.x < 0.9343588f)) {
                fenMove = false;
                jiafen = true;
                PanelMove.MoveBack();
            }
        }
        if (jiafen) {
            // Stage two ends once the local height reaches 290.468. The transform is then put back
            // at its start position so the next MoveCombo starts from the same place, and the
            // stored points are sent.
            if (!(fennum.localPosition.y < 290.468f)) {
                jiafen = false;
                fennum.localPosition = new Vector3(217.8698f, 182.0239f, 82.16553f);
                SendFen(points);
            }
        }
    }
    public void SendFen (int fen)
    {
        // With no target the points are dropped, but the displays are still hidden.
        // DontRequireReceiver keeps a target without an "adds" method from raising an error.
        if (target != null) 
            target.SendMessage("adds", fen, SendMessageOptions.DontRequireReceiver);
        numObj.SetActiveRecursively(false);
        PointText.gameObject.active = false;
    }
    /// <summary>
    /// Hides the combo count, shows the XP text, and arms the two-stage animation in Update through
    /// fenMove.
    /// </summary>
    public void MoveCombo (int num)
    {
        numObj.SetActiveRecursively(false);
        PointText.gameObject.active = true;
        PointText.Text = "+ " + num + " XP";
        points = num;
        PanelMove.BringIn(0, UIPanelManager.MENU_DIRECTION.Forwards);
        fenMove = true;
    }
    /// <summary>
    /// Shows the combo count, clears the beng flag on hits and sets canMove.
    /// </summary>
    public void GetCombo (int num)
    {
        numObj.SetActiveRecursively(true);
        numText.Text = num.ToString();
        PanelGet.MoveForward();
        hits.beng = false;
        canMove = true;
    }
}
