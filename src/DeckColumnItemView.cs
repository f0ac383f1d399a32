/*
 * One card slot in a deck column. It owns a card instance and forwards its long press, drag, drop,
 * click and double click to the parent DeckColumnView. SetContent fills or hides the card and
 * picks a border from the card's borderType.
 */
using UnityEngine;

public class DeckColumnItemView : UIClicker {

    public DeckItemVO data;

    public UISprite sp_border;

    DeckColumnView column;
    Card card;
    public Card cardPrefab;
    public GameObject go_leader;
    

    void Awake()
    {
        // Created in Awake so the card exists before SetContent, placed at z -1 in front of the
        // slot.
        card = GameObject.Instantiate(cardPrefab) as Card;
        card.transform.parent = transform;
        card.transform.localPosition = new Vector3(0, 0, -1);
        card.transform.localScale = new Vector3(1, 1, 1);
    }


    // Use this for initialization
    void Start () 
    {
        // The slot relies on its parent carrying a DeckColumnView, looked up once here.
        column = transform.parent.GetComponent<DeckColumnView>();
    }

    public void ShowLeader( bool bShow )
    {
        go_leader.SetActive( bShow );
    }

    public void SetAlpha(bool bTransparent)
    {
        if (bTransparent)
        {
            // 0.3 is the faded border alpha; false restores full opacity.
            this.sp_border.alpha = 0.3f;
        }
        else
        {
            this.sp_border.alpha = 1f;
        }
    }
    /****base****/

    public override void OnLongPressed()
    {
        column.OnLongPress(true);
    }

    public override void OnLongPressOver()
    {
        column.OnLongPress(false);
    }

    public override void OnDragging()
    {
        column.OnDraging(mLastDelta);
    }

    public override void OnDragOver()
    {
        column.OnDrop();
    }

    public override void OnSingleClick()
    {
        
    }

    

    void OnClick()
    {
        column.OnOneClick(this);
    }

    public override void OnDbClick()
    {
        column.OnDbClick(this);
    }

    /****base****/
    public void SetContent(DeckItemVO vo, bool bShow)
    {
		// The border is reset to the default first, so an empty or hidden slot doesn't keep the
		// previous card's border.
		sp_border.spriteName = BorderSpriteName.normal1;
        data = vo;
        if (data != null && bShow)
        {
            card.gameObject.SetActive(true);
            card.SetContent(data);
			if(sp_border != null)
            	sp_border.spriteName = BorderSpriteName.getSpriteByBorderType1( data.borderType );
        }
        else
        {
            card.gameObject.SetActive(false);
        }

    }
}
