/// <summary>
/// The new deck editor's mediator; useOldDeckEdit picks the old editor (module_deck_editor)
/// instead of this one.
/// </summary>
public class NewDeckEditPanelMediator : ModuleMediator
{
	public new const string NAME = "NewDeckEditPanelMediator";

	public static bool useOldDeckEdit = true;

	public NewDeckEditPanelMediator(NewDeckEditPanelView view)
		: base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_new_deck_editor";
	}
}
