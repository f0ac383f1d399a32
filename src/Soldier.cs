/*
 * One card slot on the battlefield. Awake creates a Card child under go_card, SetContent fills or
 * hides it, and Move lights the slot and plays a raise clip chosen by side and speed. OnEnable and
 * OnMoveEnd turn the light off again.
 */
using UnityEngine;

public class Soldier : MonoBehaviour
{
    Card card;
    public Card cardPrefab;
    public GameObject go_card;
    public ArmyCardVO data;
    public UISlicedSprite go_light;
    public Animation animation;

    void Awake()
    {
        this.card = Instantiate (this.cardPrefab) as Card;
        this.card.transform.parent = this.go_card.transform;
        this.card.transform.localPosition = new Vector3(0,0,0);
        this.card.transform.localScale    = new Vector3(1,1,1);
    }

    void Start ()
    {
    
    }

    void OnEnable()
    {
        // Each re-enable starts with the highlight off.
        this.go_light.gameObject.SetActive (false);
    }

    // Update is called once per frame
    void Update ()
    {	
    }

    public void HighLight(bool flag)
    {
        this.go_light.gameObject.SetActive (flag);
    }

    public void SetContent(ArmyCardVO vo, string actor)
    {
        this.data = vo;

        HighLight(false);

        // A null card hides the Card child but keeps the slot, and the light is cleared in both
        // cases.
        if (vo == null)
        {
            this.card.gameObject.SetActive(false);
        }
        else
        {
            this.card.gameObject.SetActive(true);
            this.card.SetContent(vo, null, false, false, null);
        }
    }

    public void Move(string actor, bool quickMove)
    {
        // A quick move is always yellow; otherwise "self" is green and any other actor is red.
        if (quickMove)
        {
            go_light.color = Color.yellow;
        }
        else
        {
            go_light.color = actor == "self" ? Color.green : Color.red;
        }
        HighLight(true);

        string aniStatus;
        // Quick moves use the short clips and other moves the "_Long" clips; any actor other than
        // "self" gets the enemy clip.
        if (quickMove)
        {
            aniStatus = actor == "self" ? "Raise_Soldier" : "Raise_Enemy";
        }
        else
        {
            aniStatus = actor == "self" ? "Raise_Soldier_Long" : "Raise_Enemy_Long";
        }

        // Rewinding first replays the clip from its start even if it is already playing.
        animation.Rewind();
        animation.Play(aniStatus);
    }

    /// <summary>
    /// Clears the highlight that Move turned on.
    /// </summary>
    public void OnMoveEnd()
    {
        HighLight(false);
    }
}
