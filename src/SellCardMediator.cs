/// <summary>
/// The sell screen's mediator; useOldSellCard picks the old sell screen (module_evolve_sell)
/// instead of this one.
/// </summary>
public class SellCardMediator : ModuleMediator
{
	public new const string NAME = "SellCardMediator";

	public static bool useOldSellCard = false;

	public SellCardMediator(SellCardView view)
		: base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_evolve_sell_card";
	}
}
