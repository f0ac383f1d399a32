/// <summary>
/// The tutorial screen's mediator; bIsInFTEScreen is set while it is shown.
/// </summary>
public class FTEMediator : ModuleMediator
{
	public new const string NAME = "FTEMediator";

	public static bool bIsInFTEScreen = false;

	public FTEMediator(FTEContextView view)
		: base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_fte";
	}

	public override void OnModuleSwitchedIn()
	{
		bIsInFTEScreen = true;
	}

	public override void OnModuleSwitchedOut()
	{
		bIsInFTEScreen = false;
	}
}
