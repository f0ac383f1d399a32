/// <summary>
/// The evolve home screen's mediator.
/// </summary>
public class EvolveHomeMediator : ModuleMediator
{
	public new const string NAME = "evolve_home_mediator";

	public EvolveHomeMediator(EvolveHomeView view)
		: base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_evolve_home";
	}
}
