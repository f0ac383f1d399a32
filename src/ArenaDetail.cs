/*
 * Shows a popup listing the entry requirements of one arena. The caller stores the arena with
 * setContent, then show activates the panel, raises the screen mask and rebuilds the list through
 * initReq, and onCloseClick hides both again. initReq turns each requirement into a localized
 * label stacked downward inside the draggable content, makes locked requirements blink through
 * DoTwinking, and appends the arena description at the bottom. checkMeetsRequirement is a static
 * check on the same data: an arena passes only if none of its requirements is locked.
 */
using PrivetorUtilities;
using UnityEngine;
using System.Collections.Generic;

public class ArenaDetail : MonoBehaviour
{
	public UILabel arenaReqLabelPrefab;

	public GameObject dragPanelContent;
	
	public UIDraggablePanel panel;

    /// <summary>
    /// Arena whose requirements are shown. It must be set with setContent before show, because
    /// initReq reads its name, limit and desc.
    /// </summary>
    private SmallArenaVO vo;

    public UILabel title;
    
    private void Start()
    {

	}
	
	private void Update()
    {

    }
	
    /// <summary>
    /// Makes a widget fade in and out in a loop, or stops the loop. The TweenAlpha is added and
    /// configured only the first time, and later calls reuse the tween the object already has.
    /// Disabling also puts a UILabel back to full alpha, so a label stopped mid-fade does not stay
    /// half transparent.
    /// </summary>
    public static void DoTwinking(GameObject go, bool bEnable)
    {
        TweenAlpha ta = go.GetComponent<TweenAlpha>();
        if(ta == null) {
            ta = go.AddComponent<TweenAlpha>();
            ta.from = 0;
            ta.to = 1; 
            ta.style = UITweener.Style.PingPong;
            ta.duration = 0.5f;
        }
		
        ta.enabled = bEnable;
        if(bEnable) {
            // Restarts from alpha 0 so that each enable begins a fresh cycle.
            ta.ResetToBegin();
            ta.Play(true);
        }
        else {
            UILabel lb = go.GetComponent<UILabel>();
            if(lb != null) {
                lb.alpha = 1;
            }
        }
    }
	
    /// <summary>
    /// setContent must have been called first. The list is rebuilt on every show.
    /// </summary>
    public void show()
    {
        this.gameObject.SetActive(true);
        MainContainer.ShowScreenMask(true, false, false, null, null, 0.6f);
        initReq();
	}

    /// <summary>
    /// Returns false as soon as any requirement is locked. An arena with an empty limit array
    /// passes.
    /// </summary>
    public static bool checkMeetsRequirement(SmallArenaVO vo)
    {
        for (int i = 0; i < vo.limit.Length; i++)
        {
            ArenaReqVO reqo = vo.limit[i];
            if (reqo.locked)
            {
                return false;
            }
        }

        return true;
    }

    public void onCloseClick()
    {
        this.gameObject.SetActive(false);
        MainContainer.ShowScreenMask(false, false, false, null, null, 0.6f);
    }

    public void setContent(SmallArenaVO vo)
    {
        this.vo = vo;
    }
    /// <summary>
    /// Builds the requirement labels from scratch. Existing children are cleared first so that
    /// repeated calls do not pile up labels.
    /// </summary>
    public void initReq()
    {
        title.text = DataStr.getString("arena.details.title", new object[] { vo.name });

        PrivetorUtilities.Utils.clearAllChild(dragPanelContent.transform);

        UILabel lastLbReq = null;
        for (int j = 0; j < vo.limit.Length; j++)
        {
            ArenaReqVO reqo = vo.limit[j];
            string key = null;
            int min = reqo.min;
            int max = reqo.max;

            if (reqo.type == "Clan")
            {
                // Clan maps only min 1 and min 2 to a key. Any other value leaves key null, and
                // that requirement gets no label.
                key = reqo.min==1 ? "Arena.req.clan.camelot" : (reqo.min==2 ? "Arena.req.clan.druid":null);
            }
            else if (reqo.type == "Level")
            {
                key = "Arena.req.level";
            }
            else if (reqo.type == "Cost")
            {
                key = "Arena.req.cost";
            }
            else if (reqo.type == "Star")
            {
                key = "Arena.req.star";
            }
            else if (reqo.type == "CardRarity")
            {
                // Equal bounds use the single-rarity text. Otherwise the range text receives both
                // min and max.
                if (reqo.max == reqo.min)
                {
                    key = "Arena.req.rarity";
                    min = reqo.min;
                }
                else
                {
                    key = "Arena.req.rarityrange";
                }
            }
            else if (reqo.type == "Deck")
            {
                key = "arena.req.deckstrength";
            }
            else if (reqo.type == "AllBossAllowed")
            {
                key = "arena.req.clan.boss";
            }
            else if (reqo.type == "AllBossNotAllowed")
            {
                key = "arena.req.clan.exclude.boss";
            }
            else if (reqo.type == "CustomBossAllowed")
            {
                key = "arena.req.cards";
            }
            else if (reqo.type == "CustomBossNotAllowed")
            {
                key = "arena.req.exclude.card";
            }

            // Types not matched above keep a null key and are skipped, so they produce no label
            // and no position step.
            if (!string.IsNullOrEmpty(key))
            {
                UILabel lbreq = GameObject.Instantiate(arenaReqLabelPrefab) as UILabel;

                // Numeric types format the key with min and max. List types format it with one
                // comma-joined parameter string.
                if (reqo.type == "Clan" || reqo.type == "Level" || reqo.type == "Cost" || reqo.type == "Star" || reqo.type == "CardRarity")
                {
                    PrivetorUtilities.Utils.SetLabel(lbreq, DataStr.getString(key, new object[] { min, max }));
                }
                else
                {
                    string p = string.Empty;
                    if (reqo.parameters != null)
                    {
                        foreach (string parameter in reqo.parameters)
                        {
                            //For the CustomBoss parameter, need convert datastr
                            if (reqo.type == "CustomBossAllowed" || reqo.type == "CustomBossNotAllowed")
                            {
                                // Custom boss parameters are card ids, so each is replaced by its
                                // localized card name before joining.
                                p += DataStr.getString("card.name." + parameter) + ",";
                            }
                            else
                            {
                                p += parameter + ",";
                            }
                        }

                        if (!string.IsNullOrEmpty(p))
                        {
                            // Drops the trailing comma; e.g. parameters a and b build "a,b," and
                            // end as "a,b".
                            p = p.Remove(p.Length - 1);
                        }
                    }
                    PrivetorUtilities.Utils.SetLabel(lbreq, DataStr.getString(key, new object[] { p }));
                }

                lbreq.alpha = 1;
                lbreq.transform.parent = dragPanelContent.transform;
                // The vertical step below multiplies the widget height by this scale.
                lbreq.transform.localScale = new Vector3(26, 26, 1);

                if (lastLbReq == null)
                {
                    lbreq.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    // Places the label directly under the previous one: the previous y minus its
                    // measured height times its y scale. E.g. a previous label at y 0 with height
                    // 1.2 and scale 26 puts this label at y -31.2.
                    float posY = lastLbReq.gameObject.transform.localPosition.y - NGUIMath.CalculateRelativeWidgetBounds(lastLbReq.gameObject.transform).size.y * lastLbReq.gameObject.transform.localScale.y;
                    lbreq.gameObject.transform.localPosition = new Vector3(0,posY,0);
                }

                // Only locked requirements blink. Met requirements get a steady full-alpha label.
                DoTwinking(lbreq.gameObject, reqo.locked);
                
                lastLbReq = lbreq;
            }
        }

        UILabel lbdesc = GameObject.Instantiate(arenaReqLabelPrefab) as UILabel;
        PrivetorUtilities.Utils.SetLabel(lbdesc, vo.desc);
        lbdesc.alpha = 1;
        lbdesc.transform.parent = dragPanelContent.transform;
        lbdesc.transform.localScale = new Vector3(26, 26, 1);

        if (lastLbReq == null)
        {
            lbdesc.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            float posY = lastLbReq.gameObject.transform.localPosition.y - NGUIMath.CalculateRelativeWidgetBounds(lastLbReq.gameObject.transform).size.y * lastLbReq.gameObject.transform.localScale.y ;
            // The description sits 30 units lower than a requirement label would, as extra
            // spacing. With no requirement labels it starts at the top.
            lbdesc.gameObject.transform.localPosition = new Vector3(0, posY - 30, 0);

        }

    }
}
