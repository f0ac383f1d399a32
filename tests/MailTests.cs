/*
 * Drives the inbox through a GameSession: each test signs in, opens the inbox from the side bar,
 * switches tabs and taps rows, reading labels by scene path and checking the mail lists in
 * GameSession.State["mail"]. The inbox, notices, attachments, sent and blackList arrays there are
 * the server's data, so tests edit them to set up a case and read them to see what the server did.
 * Label returns null for an absent object, so both text and absence can be asserted.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class MailTests
{
	const string Inbox = "MainScene/RootPanel/inboxPanelPrefab(Clone)";
	const string Row = Inbox + "/mRoot/msgItemPrefab(Clone)";
	const string Attachments = Inbox + "/AttachmentViewRoot/AttachmentListView(Clone)";
	const string Item = Attachments + "/ClipPanel/ItemsRootObj/AttachmentItemView(Clone)";
	const string Read = "MainScene/RootPanel/readMailPrefab(Clone)";
	const string Compose = "MainScene/RootPanel/composeMailPrefab(Clone)";
	const string Badge = "MainScene/RootPanel/homePanelPrefab(Clone)/InboxButton/TipsView";

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own session.
	/// </summary>
	readonly GameSession game = new GameSession();

	static JsonArray Mail(string list)
	{
		return GameSession.State["mail"][list].AsArray();
	}

	string Label(string path)
	{
		GameObject go = game.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>Signs in and opens the inbox from the side bar, as its button does.</summary>
	void OpenInbox()
	{
		game.SignIn();
		game.Notify("sideBarClick", "module_inbox");
		// The inbox opens on the attachments tab, so the first attachment row appearing means the
		// inbox is loaded.
		Assert.True(game.RunUntil(() => game.Find(Item) != null, 5f));
	}

	/// <summary>Taps a tab and waits for its rows.</summary>
	void Tab(string tab)
	{
		Assert.True(game.Tap(Inbox + "/" + tab));
		game.Wait(0.5f);
	}

	[Fact]
	public void OpensTheInboxOnTheAttachmentsTabWithUnreadCountsAndEachTabsRows()
	{
		OpenInbox();
		Assert.Equal("module_inbox", game.TopModule);
		Assert.True(MainContainer._instance.inboxPanelView.AttachmentButton.isChecked);
		Assert.Equal("Login bonus", Label(Item + "/Title"));
		Assert.Equal("Event reward", Label(Item + "#2/Title"));
		// Tab titles carry unread counts: one message, one notice and two attachments, four in
		// all, the number the home badge shows.
		Assert.Equal("Messages (1)", Label(Inbox + "/menu_inbox"));
		Assert.Equal("Notices (1)", Label(Inbox + "/menu_notices"));
		Assert.Equal("Attachments (2)", Label(Inbox + "/menu_attachment"));

		Tab("cb_default");
		Assert.Equal("Raid tonight", Label(Row + "/comp_header/lb_subject"));
		Assert.Equal("Percival", Label(Row + "#2/comp_header/lb_sender"));
		// The bold subject is filled only for unread rows: the first message is unread, the second
		// read.
		Assert.Equal("Raid tonight", Label(Row + "/comp_header/lb_subject_bold"));
		Assert.Equal("", Label(Row + "#2/comp_header/lb_subject_bold"));
		Assert.Null(game.Find(Row + "/mChecker/sp_checked"));
		// Leaving the attachments tab removes the attachment list.
		Assert.Null(game.Find(Attachments));
		Assert.Null(game.Find(Inbox + "/noMail"));

		Tab("btn_sent");
		Assert.Equal("Trade", Label(Row + "/comp_header/lb_subject"));
		Assert.Equal("Percival", Label(Row + "/comp_header/lb_to"));

		Tab("btn_blacklist");
		Assert.Null(game.Find(Row));
		// The blacklist starts empty, so its tab shows the No mail placeholder.
		Assert.Equal("No mail", Label(Inbox + "/noMail"));
	}

	[Fact]
	public void ReadsAMailAndRepliesToItsSender()
	{
		OpenInbox();
		Tab("cb_default");
		Assert.True(game.Tap(Row));
		game.Wait(0.5f);

		Assert.Equal("module_read_mail", game.TopModule);
		Assert.Equal("Gawain", Label(Read + "/comp_header/lb_sender"));
		Assert.Equal("Raid tonight", Label(Read + "/comp_header/lb_subject"));
		Assert.Equal("Meet at the gate at eight.", Label(Read + "/lb_body"));
		Assert.NotNull(game.Find(Read + "/btn_block"));
		Assert.Null(game.Find(Read + "/btn_unblock"));
		// Opening the mail marks it read on the server: its status becomes 1.
		Assert.Equal(1, (int)Mail("inbox")[0]["status"]);

		Assert.True(game.Tap(Read + "/btn_reply"));
		Assert.Equal("module_compose_mail", game.TopModule);
		Assert.Equal("Gawain", Label(Compose + "/lb_sendTo"));
		Assert.Equal("Re: Raid tonight", Label(Compose + "/lb_subject"));
		// Tapping the prefilled recipient leaves it unchanged.
		Assert.True(game.Tap(Compose + "/lb_sendTo"));
		Assert.Equal("Gawain", Label(Compose + "/lb_sendTo"));
	}

	[Fact]
	public void ComposesAndSendsAMailThatReachesTheSentTabAndTheInboxOfThePlayer()
	{
		OpenInbox();
		Tab("cb_default");
		game.Tap(Row);
		game.Tap(Read + "/btn_reply");
		// Cancel and close back out to the inbox, so the compose form opened next must show the
		// empty To: prompt, not the reply's recipient.
		game.Tap(Compose + "/btn_cancel");
		game.Tap(Read + "/btn_close");
		Assert.True(game.Tap(Inbox + "/btn_compose"));
		game.Frames(1);

		ComposeMailView form = MainContainer._instance.composeMailView;
		Assert.Equal("To:", Label(Compose + "/lb_sendTo"));
		// Send stays disabled until a recipient is typed.
		Assert.False(form.btn_send.isEnabled);
		Assert.True(game.Type(Compose + "/lb_sendTo", "Arthur"));
		game.Frames(1);
		Assert.True(form.btn_send.isEnabled);
		Assert.True(game.Type(Compose + "/lb_body", "Note to self"));
		Assert.True(game.Tap(Compose + "/btn_send"));
		game.Wait(0.5f);

		Assert.Equal("module_inbox", game.TopModule);
		// With no subject typed the server stores (no subject); addressed to Arthur, the mail
		// lands in the inbox too, as its third row.
		Assert.Equal("(no subject)", (string)Mail("sent").Last()["title"]);
		Assert.Equal("Note to self", (string)Mail("inbox").Last()["body"]);
		Tab("btn_sent");
		Assert.Equal("(no subject)", Label(Row + "#2/comp_header/lb_subject"));
		Tab("cb_default");
		Assert.Equal("(no subject)", Label(Row + "#3/comp_header/lb_subject"));
		// The first message was read above, so the one unread message is the new one.
		Assert.Equal("Messages (1)", Label(Inbox + "/menu_inbox"));

		// A second send through the same form must also arrive.
		game.Tap(Inbox + "/btn_compose");
		game.Type(Compose + "/lb_sendTo", "Arthur");
		game.Type(Compose + "/lb_body", "Second note");
		game.Frames(1);
		game.Tap(Compose + "/btn_send");
		game.Wait(0.5f);
		Assert.Equal("Second note", (string)Mail("inbox").Last()["body"]);
	}

	[Fact]
	public void SelectedRowsAreBlockedDeletedAndUnblocked()
	{
		OpenInbox();
		Tab("cb_default");
		InboxFooter footer = MainContainer._instance.inboxPanelView.footer;
		// Checking a row slides the footer in (tween Forward) and enables block; unchecking the
		// only checked row slides it back (Reverse).
		Assert.True(game.Tap(Row + "/mChecker"));
		Assert.NotNull(game.Find(Row + "/mChecker/sp_checked"));
		Assert.Equal(AnimationOrTween.Direction.Forward, footer.aniPos.direction);
		Assert.True(footer.btn_block.isEnabled);
		Assert.True(game.Tap(Row + "/mChecker"));
		Assert.Equal(AnimationOrTween.Direction.Reverse, footer.aniPos.direction);

		game.Tap(Row + "/mChecker");
		Assert.True(game.Tap(Inbox + "/footer/btn_block"));
		game.Wait(0.5f);
		// Blocking adds the sender of the checked row, Gawain, to blackList.
		Assert.Equal("Gawain", (string)Mail("blackList").Single()["name"]);

		game.Tap(Row + "/mChecker");
		Assert.True(game.Tap(Inbox + "/footer/btn_delete"));
		game.Wait(0.5f);
		// Deleting the first row leaves mailId 2, Percival's mail, as the single row.
		Assert.Equal(2, (int)Mail("inbox").Single()["mailId"]);
		Assert.Equal("Percival", Label(Row + "/comp_header/lb_sender"));
		Assert.Null(game.Find(Row + "#2"));

		Tab("btn_blacklist");
		BlackListItem blocked = MainContainer._instance.inboxPanelView.mRoot.GetComponentInChildren<BlackListItem>();
		Assert.Equal("Gawain", blocked.lb_userName.text);
		// Unblocking the checked entry empties the blacklist and brings back the placeholder.
		Assert.True(game.Tap(Inbox + "/mRoot/blackListItemPrefab(Clone)/mChecker"));
		Assert.True(game.Tap(Inbox + "/footer/btn_unblock"));
		game.Wait(0.5f);
		Assert.Empty(Mail("blackList"));
		Assert.Equal("No mail", Label(Inbox + "/noMail"));
	}

	[Fact]
	public void ReadsASystemNoticeWithItsActorsTranslated()
	{
		OpenInbox();
		Tab("btn_notices");
		// Notice subjects are built from a template with the actors filled in.
		Assert.Equal("Gawain defeated Morgana as Officer", Label(Row + "/comp_header/lb_subject"));
		Assert.True(game.Tap(Row));
		game.Wait(0.5f);

		Assert.Equal("module_read_mail", game.TopModule);
		Assert.Equal("Guild", Label(Read + "/comp_header/lb_sender"));
		Assert.Equal("Gawain defeated Morgana as Officer", Label(Read + "/lb_body"));
		// A system notice has no reply button.
		Assert.Null(game.Find(Read + "/btn_reply"));
		Assert.Equal(1, (int)Mail("notices")[0]["status"]);
		game.Tap(Read + "/btn_close");
		// Reading the only unread notice leaves none, so the tab title loses its count.
		Assert.Equal("Notices", Label(Inbox + "/menu_notices"));
	}

	[Fact]
	public void ANoticesActionIsAppliedOnTheServerAndTheInboxShowsItDone()
	{
		OpenInbox();
		Tab("btn_notices");
		Assert.Equal("Gawain calls the guild to tonight's raid", Label(Row + "#2/comp_header/lb_subject"));
		Assert.True(game.Tap(Row + "#2"));
		game.Wait(0.5f);
		// The second notice carries one action; running it applies it on the server, which empties
		// that notice's actions and changes its subject, and returns to the inbox.
		Assert.Equal("Confirm", Label(Read + "/btn_action0/label"));
		Assert.Null(game.Find(Read + "/btn_action1"));

		Assert.True(game.Tap(Read + "/btn_action0"));
		game.Wait(0.5f);
		Assert.Equal("module_inbox", game.TopModule);
		Assert.Equal("You answered Gawain's call to the raid", Label(Row + "#2/comp_header/lb_subject"));
		Assert.Empty(Mail("notices")[1]["actions"].AsArray());
	}

	[Fact]
	public void ReceivesOneAttachmentThenAllTheRest()
	{
		OpenInbox();
		// Receiving the first attachment raises gems to 150 and marks the row received; a second
		// tap on it returns false.
		Assert.True(game.Tap(Item + "/ReceiveTrigger"));
		game.Wait(0.5f);
		Assert.Equal("Received", Label(Item + "/ReceiveLabel"));
		Assert.False(game.Tap(Item + "/ReceiveTrigger"));
		Assert.Equal("Receive", Label(Item + "#2/ReceiveLabel"));
		Assert.Equal(150, (int)GameSession.State["player"]["gems"]);
		// The client's PlayerInfoProxy sees the same 150, so the reward reaches the client as well
		// as the server.
		Assert.Equal(150, PlayerInfoProxy.Instance().data.gems);

		// Receive all takes only what is left: gems stay 150, gold becomes 6100, card 1051 is
		// appended, every attachment is flagged bReceived and the button disables.
		Assert.True(game.Tap(Attachments + "/ReceiveAllTrigger"));
		game.Wait(0.5f);
		Assert.Equal("Received", Label(Item + "#2/ReceiveLabel"));
		Assert.False(MainContainer._instance.inboxPanelView.AttachmentViewRoot.GetComponentInChildren<AttachmentsListView>().ReceiveAllTrigger.isEnabled);
		JsonObject player = GameSession.State["player"].AsObject();
		Assert.Equal(150, (int)player["gems"]);
		Assert.Equal(6100, (int)player["gold"]);
		Assert.Equal(1051, (int)GameSession.State["cards"].AsArray().Last()["id"]);
		Assert.All(Mail("attachments"), a => Assert.True((bool)a["bReceived"]));
	}

	[Fact]
	public void AnAttachmentMailOpensWithItsBody()
	{
		OpenInbox();
		// Calls the action handler directly with a value object naming inbox mail 1, which opens
		// the attachment reader with that mail's body.
		MainContainer._instance.inboxPanelView.actionHandler.handleAction("ac_mail_read_attachment", new MailItemVO { mailId = 1, month = 202401, isInbox = true }, null);
		game.Wait(0.5f);
		Assert.Equal("module_read_attachment", game.TopModule);
		Assert.Equal("login", Label("MainScene/RootPanel/readAttachMentPrefab(Clone)/lb_body"));
	}

	[Fact]
	public void TheInboxButtonBadgeShowsTheUnreadCountNinePlusFromTenAndHidesAtZero()
	{
		game.SignIn();
		game.Wait(0.5f);
		// The badge shows the 4 unread items: 1 message, 1 notice, 2 attachments.
		Assert.Equal("4", Label(Badge + "/lb_num"));
		Assert.NotNull(game.Find(Badge + "/sp_num_bg"));

		// Eight copies of the unread first message, with ids 50 to 57, raise the count to 12,
		// which the badge shows as 9+.
		for (int i = 0; i < 8; i++)
		{
			JsonNode mail = Mail("inbox")[0].DeepClone();
			mail["mailId"] = 50 + i;
			Mail("inbox").Add(mail);
		}
		// Opening the inbox and going back home redraws the badge with the new count.
		game.Notify("sideBarClick", "module_inbox");
		game.Wait(0.5f);
		game.Notify("sideBarClick", "module_home");
		game.Wait(0.5f);
		Assert.Equal("9+", Label(Badge + "/lb_num"));

		// With all three counted lists empty, the badge keeps its button but hides the number and
		// its background.
		foreach (string list in new[] { "inbox", "notices", "attachments" }) Mail(list).Clear();
		game.Notify("sideBarClick", "module_inbox");
		game.Wait(0.5f);
		game.Notify("sideBarClick", "module_home");
		game.Wait(0.5f);
		Assert.NotNull(game.Find(Badge + "/btn_inbox"));
		Assert.Null(game.Find(Badge + "/lb_num"));
		Assert.Null(game.Find(Badge + "/sp_num_bg"));
	}

	[Fact]
	public void AnAttachmentIsGivenOnlyOnce()
	{
		OpenInbox();
		InboxProxy inbox = game.Proxy<InboxProxy>(InboxProxy.NAME);
		// Both calls are posted, but the attachment is paid once: gems end at 150, as after a
		// single receive.
		inbox.LootAttachment(1, 202401);
		game.Wait(0.5f);
		inbox.LootAttachment(1, 202401);
		game.Wait(0.5f);
		Assert.Equal(2, GameSession.Server.Posted.Count(f => f["action"] == "MailService.lootAttachment"));
		Assert.Equal(150, (int)GameSession.State["player"]["gems"]);
	}

	[Fact]
	public void AMailToAnUnknownNameIsRefusedAndTheFormStaysOpen()
	{
		OpenInbox();
		game.Tap(Inbox + "/btn_compose");
		// An unknown recipient makes the send fail: the form stays on top and sent still holds
		// only the one mail it started with.
		game.Type(Compose + "/lb_sendTo", "Nobody");
		game.Tap(Compose + "/btn_send");
		game.Wait(0.5f);
		Assert.Equal("module_compose_mail", game.TopModule);
		Assert.Single(Mail("sent"));
	}

	[Fact]
	public void NoticeActorsWithBossResultAndPlainKeyPrefixesAreTranslated()
	{
		// Actor prefixes: bossResult_<n> maps to the string guild.boss.result_<n> (set to won
		// here), @_ marks a strings-table key, and a plain name is used as is; the three fill the
		// template's slots in order.
		Mail("notices")[0]["actors"] = new JsonArray("bossResult_1", "@_boss.name.7", "Gawain");
		GameSession.State["strings"]["context"]["guild.boss.result_1"] = "won";
		OpenInbox();
		Tab("btn_notices");
		Assert.Equal("won defeated Morgana as Gawain", Label(Row + "/comp_header/lb_subject"));
	}
}
