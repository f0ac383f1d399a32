/*
 * Popup listing coupon rewards. setContent rebuilds the grid with one CommonReward per entry, show
 * opens the popup over a screen mask, and onCloseClick hides both.
 */
using UnityEngine;

public class CouponReward : MonoBehaviour
{
    public UIGrid grid;
    public GameObject rewardPrefab;

    void Start ()
    {

    }

    void Update ()
    {
    }

    /// <summary>
    /// The old children are cleared first, so null input leaves an empty grid. Each prefab must
    /// carry a CommonReward, and repositionNow has UIGrid lay out the new children.
    /// </summary>
    public void setContent(QuestRewardNewVO[] rs)
    {
        PrivetorUtilities.Utils.clearAllChild(grid.transform);
        if (rs == null)
        {
            return;
        }
        foreach (QuestRewardNewVO reward in rs)
        {
            GameObject go = Instantiate(this.rewardPrefab) as GameObject;
            CommonReward cr = go.GetComponent<CommonReward>();
            cr.gameObject.transform.parent = grid.transform;
            cr.gameObject.transform.localScale = Vector3.one;
            cr.gameObject.transform.localPosition = new Vector3(0, 0, -10);
            cr.SetContent(reward);
        }
        grid.repositionNow = true;
    }

    public void show()
    {
        this.gameObject.SetActive(true);
        // The mask is drawn at 0.6 opacity behind the popup; onCloseClick removes it.
        MainContainer.ShowScreenMask(true, false, false, null, null, 0.6f);
    }

    public void onCloseClick()
    {
        this.gameObject.SetActive(false);
        MainContainer.ShowScreenMask(false, false, false);
    }
}
