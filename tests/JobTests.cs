/*
 * Drives the scene as typed input would. The constructor gives each test a newly built scene, and
 * the test sends command lines through Scene.run and checks the text printed. The PlayerInfo and
 * GameManager singletons and the save files in the temp folder outlive each test, so each test
 * sets the fields and files it depends on before acting. run gathers the output of all its lines
 * into one string, and choose opens a ChoicePopup with a type number as its extra value and then
 * calls one of its methods.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test builds the scene through the example and feeds it input lines, as a player would.
public class JobTests {
	private PlayerInfo player = PlayerInfo.Instance;
	private GameManager game = GameManager.Instance;
	private string stagePath = Path.Combine (Path.GetTempPath (), "temp_stage.dat");
	private string offlinePath = Path.Combine (Path.GetTempPath (), "temp_offline.dat");

	public JobTests () {
		// Clears any handler an earlier test left on the shared PlayerInfo before the new scene is
		// built.
		player.goldDelegate = null;
		// Points saving at the temp folder, where stagePath and offlinePath lie.
		Application.persistentDataPath = Path.GetTempPath ();
		Scene.build ();
	}

	private static string run (params string[] lines) {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		foreach (string line in lines) {
			Scene.run (line);
		}
		return output.ToString ();
	}

	private static string choose (int type, string button = "OnClick") {
		return run ("UIManager showPopup ChoicePopup " + type, "ChoicePopup " + button);
	}

	[Fact]
	public void chipButtonFollowsTheBalanceWhileShown () {
		string output = run ("PlayerInfo Gold 2500", "ChipButton SetActive False", "PlayerInfo Gold 2500000");
		Assert.Contains ("ChipButton/Chip: 2.5K", output);
		Assert.Contains ("IngameChipButton/Chip: 2.5M", output);
		// The leading newline keeps IngameChipButton's own 2.5M line from matching, so only the
		// hidden ChipButton's text is checked.
		Assert.DoesNotContain ("\nChipButton/Chip: 2.5M", output);
		Assert.Contains ("ChipButton/Chip: 2.5M", run ("ChipButton SetActive True"));
	}

	[Theory]
	[InlineData (1999, "1.9K")]
	[InlineData (3000000000, "3B")]
	public void balanceUnitsCutOneDecimal (long number, string text) {
		// For 1999, the divisor rises to 1000 with unit K: 1999 / 1000 = 1 and 999 / 100 = 9,
		// giving 1.9K. For 3000000000, the divisor reaches 10^9 with unit B, and a zero decimal
		// drops the point.
		Assert.Equal (text, UtilsBowl.getLongNumberUnit (number));
	}

	[Fact]
	public void chipButtonOpensTheShop () {
		Assert.Contains ("sound played: Button\nGoldPopup shown", run ("IngameChipButton showChipShop"));
		Assert.Contains ("ShopPopup shown", run ("ChipButton showChipShop"));
	}

	[Fact]
	public void choicePopupShowsTheQuestionOfItsType () {
		Assert.Contains ("Description: Continue the saved game?", run ("UIManager showPopup ChoicePopup 7"));
		Assert.DoesNotContain ("Description", run ("ChoicePopup setExtraValue 0"));
		Assert.Contains ("GameScene", run ("ChoicePopup close"));
	}

	[Theory]
	[InlineData (2, "ShopPopup shown")]
	[InlineData (3, "DiamondPopup shown")]
	[InlineData (4, "GoldPopup shown")]
	[InlineData (1, "ChoicePopup hidden")]
	public void purchaseConfirmed (int type, string shown) {
		Assert.Contains (shown, choose (type));
	}

	[Fact]
	public void quitInGameCountsALoss () {
		int lose = player.lose;
		game.gameMode = GameManager.GameModeType.STAGE;
		Assert.Contains ("StageScene", choose (5));
		game.gameMode = GameManager.GameModeType.MULTI;
		DateTime start = DateTime.Now;
		Assert.Contains ("MainScene", choose (5));
		// In MULTI mode the quit must take at least 0.4 s of real time, and each of the two quits
		// counts one loss.
		Assert.True (DateTime.Now - start >= TimeSpan.FromSeconds (0.4));
		Assert.Equal (lose + 2, player.lose);
	}

	private void save (long sum, params byte[] data) {
		BinaryWriter writer = new BinaryWriter (File.Create (stagePath));
		writer.Write (data.Length);
		writer.Write (data);
		writer.Write (sum);
		writer.Close ();
	}

	[Fact]
	public void continueASavedStage () {
		// The file holds a byte count, the bytes and a long. The long equals the sum of the bytes
		// in the first save (44+1+0+0+1 = 46) and the third (12) but not in the second (13), which
		// must load StageScene and leave level at 300.
		save (46, 44, 1, 0, 0, 1);
		Assert.Contains ("BonusScene", choose (6));
		Assert.Equal (300, player.level);
		Assert.True (game.isBonusStage);
		save (13, 12, 0, 0, 0, 0);
		Assert.Contains ("StageScene", choose (6));
		Assert.Equal (300, player.level);
		save (12, 12, 0, 0, 0, 0);
		// The same bytes with a matching sum load GameScene.
		Assert.Contains ("GameScene", choose (6));
	}

	[Fact]
	public void continueOffline () {
		Assert.Contains ("scene loaded: GameScene", choose (7));
	}

	[Fact]
	public void gotoMainDeletesTheModesSave () {
		File.WriteAllText (stagePath, "");
		File.WriteAllText (offlinePath, "");
		game.gameMode = GameManager.GameModeType.OFFLINE;
		Assert.Contains ("MainScene", choose (8));
		Assert.True (File.Exists (stagePath));
		Assert.False (File.Exists (offlinePath));
		game.gameMode = GameManager.GameModeType.STAGE;
		Assert.Contains ("StageScene", choose (8));
		Assert.False (File.Exists (stagePath));
	}

	[Fact]
	public void retry () {
		File.WriteAllText (offlinePath, "");
		game.gameMode = GameManager.GameModeType.PIN_100;
		Assert.Contains ("BonusScene", choose (9));
		Assert.True (File.Exists (offlinePath));
		game.gameMode = GameManager.GameModeType.OFFLINE;
		Assert.Contains ("GameScene", choose (9));
		Assert.False (File.Exists (offlinePath));
	}

	[Fact]
	public void decliningAContinueDeletesThatSave () {
		File.WriteAllText (stagePath, "");
		File.WriteAllText (offlinePath, "");
		Assert.Contains ("StageScene", choose (6, "close"));
		Assert.Contains ("GameScene", choose (7, "close"));
		Assert.False (File.Exists (stagePath) || File.Exists (offlinePath));
		// Closing type 9 loads no scene at all.
		Assert.DoesNotContain ("scene", choose (9, "close"));
	}

	[Theory]
	[InlineData (0, "5")]
	[InlineData (3, "11")]
	public void continueOfferPrice (int count, string price) {
		// Expected prices by continueCount: 0 gives 5 and 3 gives 11, and continueWithDiamonds
		// expects 6 for a count of 1.
		game.continueCount = count;
		Assert.EndsWith ("Description: Continue with diamonds?\nContinuePopup/Price: " + price + "\n", run ("UIManager showPopup ContinuePopup"));
	}

	[Fact]
	public void continueWithDiamonds () {
		game.continueCount = 1;
		player.Diamond = 5;
		// With 5 diamonds against a price of 6, continueGame spends nothing and offers the
		// ChoicePopup instead.
		string output = run ("UIManager showPopup ContinuePopup", "ContinuePopup continueGame");
		Assert.Equal (5, player.Diamond);
		Assert.EndsWith ("Not enough diamonds. Buy some?\nChoicePopup shown\n", output);
		Assert.EndsWith ("ContinuePopup hidden\nDiamondPopup shown\n", run ("ChoicePopup OnClick"));
		player.Diamond = 10;
		// Closing DiamondPopup shows the ContinuePopup again with its price refreshed. With 10
		// diamonds, continuing then leaves 4 and raises continueCount to 2.
		Assert.Contains ("ContinuePopup/Price: 6", run ("DiamondPopup close"));
		Assert.Contains ("ContinuePopup hidden", run ("ContinuePopup continueGame"));
		Assert.Equal (4, player.Diamond);
		Assert.Equal (2, game.continueCount);
	}

	[Fact]
	public void cancelContinueOpensGameOver () {
		Assert.EndsWith ("ContinuePopup hidden\nGameOverPopup shown\n", run ("UIManager showPopup ContinuePopup", "ContinuePopup cancelContinue"));
		// Closing GameOverPopup first empties the open popups, and then the back key on
		// ContinuePopup behaves like cancelContinue.
		Assert.EndsWith ("ContinuePopup hidden\nGameOverPopup shown\n", run ("GameOverPopup close", "UIManager showPopup ContinuePopup", "back"));
	}

	[Fact]
	public void computerTargetsTheBestStandingPin () {
		// With all pins up, Pin4 counts itself and six neighbours at distance 1 for a value of 7,
		// more than any other pin.
		Assert.Equal ("4\n", run ("Computer getTargetIndex"));
		// After Pin4, Pin1 and Pin2 go down, Pin7 and Pin8 both count 4 standing pins, and index 7
		// is expected.
		Assert.EndsWith ("hidden\n7\n", run ("Pin4 SetActive False", "Pin1 SetActive False", "Pin2 SetActive False", "Computer getTargetIndex"));
		for (int i = 0; i < 10; i++) {
			run ("Pin" + i + " SetActive False");
		}
		// With every pin down, the expected index is 0.
		Assert.Equal ("0\n", run ("Computer getTargetIndex"));
	}

	[Fact]
	public void computerPlansItsThrow () {
		Computer computer = ((GameObject)Scene.objects ["Computer"]).GetComponents<Computer> () [0];
		var line = computer.getLine (true, 0.5f);
		// getLine(true, 0.5f) gives three points at z 0, 50 and 100, all at height 0.5.
		Assert.Equal (new[] { 0f, 50f, 100f }, line.ConvertAll (point => point.z));
		Assert.All (line, point => Assert.Equal (0.5f, point.y));
		float ball = line [0].x, extension = 2 * line [1].x - ball;
		Assert.InRange (ball, -2f, 2f);
		// The middle x lies between the ball's x and half of it, and the end x lies between 0 and
		// the straight extension of the first two points.
		Assert.InRange (line [1].x, Math.Min (ball, ball / 2), Math.Max (ball, ball / 2));
		Assert.InRange (line [2].x, Math.Min (extension, 0), Math.Max (extension, 0));
		run ("Pin4 SetActive False", "Pin2 SetActive False", "Pin5 SetActive False", "Pin8 SetActive False", "Pin9 SetActive False");
		// Pins 2, 4, 5, 8 and 9 down leave only pins at x of 0 or less, and the ball then starts
		// between -2 and 0.
		Assert.InRange (computer.getLine (false, 0) [0].x, -2f, 0f);
	}
}
