/*
 * Draws the versus screen, with the player's hero on the left and the boss or rival on the right.
 * Each side shows attack, health, card art, border, name and up to three combo teams. SetContent
 * fills everything from a VersusVO and starts the bounce coroutine, which reports EndAnimation.
 * BeginBattle plays the leave animation and then reports enter, and JumpPage reports PopView after
 * a delay. Events go out through onEvent, which the mediator sets, and disabling the object stops
 * all pending coroutines and timed calls, so none of these events fire after it is hidden.
 */
using System;
using System.Collections;
using PrivetorUtilities;
using UnityEngine;

public class VersusAnimView : MonoBehaviour
{
    public UILabel leftATK;
    public UILabel leftHP;
    public EXT_BounceNum rightATK;
    public EXT_BounceNum rightHP;
    public OTA_UITexture leftCard;
    public OTA_UITexture rightCard;
    public EXT_UITiledSprite borderLeft;
    public EXT_UITiledSprite borderRight;
    public Animation enterAnim;
    public UILabel multiTimes;
    public TweenColor rightATK_color;
    public TweenColor rightHP_color;
    public GameObject leftTimeObj;
    public UILabel leftTime;
    /// <summary>
    /// Seconds left on the boss timer, lowered once per second by CountDownTime.
    /// </summary>
    public int leftTimeSeconds;

    /// <summary>
    /// Combo slots are laid out four per team for three teams, so these arrays need twelve entries,
    /// while leftTeam and rightTeam need three.
    /// </summary>
    public OTA_UITexture[] leftCombo = null;
    public OTA_UITexture[] rightCombo = null;
    public GameObject[] leftTeam = null;
    public GameObject[] rightTeam = null;
    public GameObject[] leftNoCombo = null;
    public GameObject[] rightNoCombo = null;

    public GameObject vsSprite;

    public Action<string> onEvent;

    private VersusVO data_;
    
	public UILabel LeftName;
    public UILabel RightName;
	
    public void Awake()
    {
    }

    public void SetContent(VersusVO data)
    {
        data_ = data;

        VersusSideVO rival = null;
        // The player's side supplies the left card, border and stats through its hero.
        VersusSideVO self = data.self;

        string leftCardId = self.hero.imgID.ToString();
        int leftCardVersion = GDSProxy.Instance.GetOTAResVersion(leftCardId, "0");
        leftCard.SetCardRes(leftCardId, Card.CardSizeT.SIZE_640_960, leftCardVersion, AssetPoolId.CARD_640);
        borderLeft.spriteName = BorderSpriteName.getSpriteByBorderType2(self.hero.borderType);

        leftATK.text = self.hero.ATK.ToString();
        leftHP.text = self.hero.HP.ToString();
		string rightCardId = null;

        if (data.boss != null)
        {
            SoundHelper.PlayBG("MUS/Battle/Idle");
            
            GDSProxy gdsProxy = ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
            GDS_CardVO cardInfo = gdsProxy.gds_GetCard(data.boss.cardId);
            if (cardInfo != null) {
                borderRight.spriteName = BorderSpriteName.getSpriteByBorderType2(cardInfo.borderType);
            }

            rightCardId = data.boss.cardImgID.ToString();
            // Mutated bosses first show their stats divided by the multiplier, and BeginBounceNum
            // later raises them to the full values. E.g. ATK 3000 with mutate 3 shows 1000, then
            // bounces to 3000 under "x3".
            if (data.boss.mutate < 2)
            {
                rightATK.ResetTo(data.boss.ATK);
                rightHP.ResetTo(data.boss.HP);
            }
            else
            {
                rightATK.ResetTo(data.boss.ATK/data.boss.mutate);
                rightHP.ResetTo(data.boss.HP/data.boss.mutate);
            }

            leftTimeSeconds = data.boss.downCountInt;
            // A downCount of -1 shows the undying text and starts no timer. Otherwise the timer
            // ticks only while seconds remain.
            if (data.boss.downCount == "-1")
            {
                leftTime.text = DataStr.getString("boss.downcount.undying");
            }
            else
            {
                leftTime.text = data.boss.downCount;
                if (data.boss.downCountInt > 0)
                {
                    InvokeRepeating("CountDownTime", 1f, 1f);
                }
            }
            leftTimeObj.SetActive(true);
            
            leftTime.gameObject.SetActive(true);
            multiTimes.gameObject.SetActive(false);
            
            if (DServerConnection.enableFTEServer)
            {
                LeftName.text = FTEProxy.playerName;
            }
            else
            {
                LeftName.text = data.playerInfo.name;
            }

            RightName.text = DataStr.getString("boss.name." + data.boss.bossId);
        }
        else
        {
			SoundHelper.PlayBG(data.rival != null ? "MUS/Battle/Main" : "MUS/Battle/Idle");
            // Starts with an empty side and takes the first non-null rival in the order user,
            // robot boss, guild, castle, castle NPC, garrisons.
            rival = new VersusSideVO();
            if (data.rival != null)
            {
                rival = data.rival;
            }
            else if (data.robotBoss != null)
            {
                rival = data.robotBoss;
            }
            else if (data.rivalGuild != null)
            {
                rival = data.rivalGuild;
            }
            else if (data.rivalCastle != null)
            {
                rival = data.rivalCastle;
            }
            else if (data.rivalCastleNpc != null)
            {
                rival = data.rivalCastleNpc;
            }
            else if (data.rivalCastleGarrisons != null)
            {
                rival = data.rivalCastleGarrisons;
            }    

            rightCardId = rival.hero.imgID.ToString();
            rightATK.ResetTo(rival.hero.ATK);
            rightHP.ResetTo(rival.hero.HP);
            
            
            leftTimeObj.SetActive(false);
            leftTime.gameObject.SetActive(false);
            multiTimes.gameObject.SetActive(false);
            
            LeftName.text = data.playerInfo.name;
            RightName.text = DataStr.getString("card.name." + rival.hero.id);

        }
        
        int rightCardVersion = GDSProxy.Instance.GetOTAResVersion(rightCardId, "0");
        rightCard.SetCardRes(rightCardId, Card.CardSizeT.SIZE_640_960, rightCardVersion, AssetPoolId.CARD_640);
        
        // Only a rival hero sets the border here. In the boss case rival stays null, and the
        // border came from the boss card data.
        if((rival!=null)&&(rival.hero!=null))
        {
            borderRight.spriteName = BorderSpriteName.getSpriteByBorderType2(rival.hero.borderType); 
        }
        
        for (int i = 0; i < 3; i++)
        {
            leftTeam[i].SetActive(self != null && self.selfCombos != null && self.selfCombos[i] != null);
            rightTeam[i].SetActive(rival != null && rival.selfCombos != null && rival.selfCombos[i] != null);

            for (int j = 0; j < 4; j++)
            {
                // The slot index is the team times four plus the position; e.g. team 1, slot 2
                // uses entry 6. Each slot is hidden first and shown only if that team has a combo
                // at that position.
                OTA_UITexture card = leftCombo[i * 4 + j];
                card.gameObject.SetActive(false);
                if (self != null && self.selfCombos != null && self.selfCombos[i] != null && j < self.selfCombos[i].Length)
                {
                    card.SetComboIcon(self.selfCombos[i][j].skill.ToString());
                    card.gameObject.SetActive(true);
                }

                card = rightCombo[i * 4 + j];
                card.gameObject.SetActive(false);
                if (rival != null && rival.selfCombos != null && rival.selfCombos[i] != null && j < rival.selfCombos[i].Length)
                {
                    card.SetComboIcon(rival.selfCombos[i][j].skill.ToString());
                    card.gameObject.SetActive(true);
                }
            }

        }

        // A supplied rival name replaces the name chosen above.
        if (!string.IsNullOrEmpty(data.rivalName))
		{
			Utils.SetLabel(RightName, data.rivalName);
		}
		
        StartCoroutine(BeginBounceNum());
    }

    /// <summary>
    /// Shows the current value before decrementing, so the label reaches zero. Once the seconds run
    /// out, the value is clamped to zero and the repeat is cancelled.
    /// </summary>
    public void CountDownTime()
    {
        if (leftTimeSeconds <= 0)
        {
            leftTimeSeconds = 0;
            CancelInvoke("CountDownTime");
        }
       
		leftTime.text = ABP.ComputeTimeString(leftTimeSeconds);
        leftTimeSeconds--;
    }

    public void OnEnable()
    {
        enterAnim.Play("VersusEnter");
        vsSprite.SetActive(true);
    }

    public void OnDisable()
    {
        StopAllCoroutines();
        CancelInvoke();
    }

    public void BeginBattle()
    {
        StartCoroutine(BeginAnim());
    }

    /// <summary>
    /// Timeline: the leave animation starts at once, the battle sound plays at 0.4 s, and the enter
    /// event fires at 1.5 s.
    /// </summary>
    public IEnumerator BeginAnim()
    {
        enterAnim.Play("VersusLeave");
        vsSprite.SetActive(true);
        yield return new WaitForSeconds(0.4f);
		SoundHelper.PlaySFX("UI/Button/Battle", SoundCategory.UI);
        yield return new WaitForSeconds(1.1f);

        if (onEvent != null)
        {
            onEvent("enter");
        }
    }

    /// <summary>
    /// Waits 1.8 s for the enter animation. Non-boss or unmutated battles then end at once, while
    /// mutated bosses show the multiplier, flash the stats and bounce them to full over 1.5 s.
    /// </summary>
    public IEnumerator BeginBounceNum()
    {
        multiTimes.gameObject.SetActive(false);
        rightATK_color.ResetToBegin();
        rightHP_color.ResetToBegin();

        yield return new WaitForSeconds(1.8f);

        if (data_.boss == null || data_.boss.mutate < 2)
        {
            onEvent("EndAnimation");
            yield break;
        }

        multiTimes.gameObject.SetActive(true);
        rightATK_color.Play(true);
        rightHP_color.Play(true);

        multiTimes.text = "x" + data_.boss.mutate;

        rightATK.SetNumber(data_.boss.ATK, 1.5f);
        rightHP.SetNumber(data_.boss.HP, 1.5f);
        
        onEvent("EndAnimation");
    }

    /// <summary>
    /// Used when retreating from a castle encounter. The pop is sent one second later.
    /// </summary>
    public void JumpPage() {
        Invoke("DelayPop", 1f);
    }

    private void DelayPop() {
        onEvent("PopView");
    }
}
