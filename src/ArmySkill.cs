/*
 * Shows a skill's name and effect text, looked up from DataStr by skill id, then replays the
 * black-tape animation; combo mode sets only the effect line.
 */
using UnityEngine;
using PrivetorUtilities;

public class ArmySkill : MonoBehaviour {

	public UILabel lb_name, lb_effect;
	public UISlicedSprite go_blackTape;
	public Animation ani_blackTape;

	void Awake() {
	}

	/// <summary>
	/// Collapses the tape's height to 0 so that it is hidden until the animation plays again.
	/// </summary>
	void OnDisable() {
		Transform _t = ani_blackTape.transform;
		_t.localScale = new Vector3(1, 0, 1);
	}

	public void ShowSkill(PkSkill skill, string actor = "self",bool bCombo=false) {
		string sname = DataStr.getString ("skill.name." + skill.skill);
		string seffect = DataStr.getString ("skill.effect." + skill.skill);
		if (bCombo) {
			Utils.SetLabel (lb_effect, seffect);
		} else {
			Utils.SetLabel (lb_name, DataStr.getString ("fight.skill.name", sname));
			Utils.SetLabel (lb_effect, DataStr.getString ("fight.skill.effect", seffect));
		}

		ani_blackTape.Rewind ();
		ani_blackTape.Play ();
	}

	public void OnShowOver() {
	
	}
}
