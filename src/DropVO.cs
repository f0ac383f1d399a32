/*
 * Items dropped from a fight: cards, bosses, item counts keyed by string, AP, BP and friend
 * points, plus an optional talk.
 */
using System.Collections.Generic;
using UnityEngine;
public class DropVO {
	public DeckItemVO[] cardList;
	public BossItemVO[] bossList;
	public Dictionary<string,int> itemList;
	public int AP;
	public int BP;
	public int friendPoint;

	public TalkVO talk; // to show upgrade book talk
}
