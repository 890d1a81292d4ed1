/*
 * Checks the game's rule classes apart from any scene: NotificationCenter registration, delivery
 * and removal, AppDocument.Normalize carrying a stage index across cities, Coordinate's
 * conversions on a 7 by 8 board, StateManager's transitions, and MonsterContainer's XML save and
 * rewrite. Receiver's method names are the message names, so each delivery shows in its got list.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	class Receiver : MonoBehaviour
	{
		public List<Message> got = new List<Message>();
		void OnMsgA(Message m) { got.Add(m); }
		void OnMsgB(Message m) { got.Add(m); }
	}

	static Receiver Observer(params string[] names)
	{
		Receiver r = new GameObject("observer").AddComponent<Receiver>();
		foreach (string name in names) NotificationCenter.AddObserver(r.gameObject, name);
		return r;
	}

	static void Send(params string[] names)
	{
		foreach (string name in names) NotificationCenter.SendMessage(null, name);
	}

	[Fact]
	public void NotificationReachesEachObserverOfItsNameOnce()
	{
		// a registers for OnMsgA twice yet should receive a single message. OnMsgB's observer and
		// the unobserved OnMsgC get nothing, and a null name raises no error.
		Receiver a = Observer("OnMsgA", "OnMsgA"), b = Observer("OnMsgA"), other = Observer("OnMsgB");
		GameObject sender = new GameObject("sender");
		NotificationCenter.SendMessage(sender, "OnMsgA", 7);
		Send(null, "OnMsgC");
		Assert.Single(a.got);
		Assert.Single(b.got);
		Assert.Empty(other.got);
		Assert.Same(sender, a.got[0].sender);
		Assert.Equal("OnMsgA", a.got[0].name);
		Assert.Equal(7, a.got[0].data);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void RemovedAndClearedObserversGetNothing()
	{
		Receiver a = Observer("OnMsgA", "OnMsgB"), b = Observer("OnMsgA");
		NotificationCenter.RemoveObserver(b.gameObject, "OnMsgA");
		// Clear with a name drops only that name's observers, and Clear with none drops all.
		// RemoveObserver given just a name drops every observer of that name.
		NotificationCenter.Clear("OnMsgB");
		Send("OnMsgA", "OnMsgB");
		Assert.Equal("OnMsgA", Assert.Single(a.got).name);
		Assert.Empty(b.got);
		NotificationCenter.AddObserver(a.gameObject, "OnMsgB");
		NotificationCenter.Clear();
		Send("OnMsgA", "OnMsgB");
		Assert.Single(a.got);
		NotificationCenter.AddObserver(b.gameObject, "OnMsgB");
		NotificationCenter.RemoveObserver("OnMsgB");
		Send("OnMsgB");
		Assert.Empty(b.got);
	}

	[Fact]
	public void DestroyedObserverIsDroppedWhileALiveOneStillReceives()
	{
		Receiver dead = Observer("OnMsgA"), live = Observer("OnMsgA");
		Object.Destroy(dead.gameObject);
		Send("OnMsgA");
		Assert.Single(live.got);
		// Reads the private messages table to see that the send pruned the destroyed observer from
		// OnMsgA's list.
		Hashtable table = (Hashtable)typeof(NotificationCenter).GetField("messages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NotificationCenter.Instance);
		Assert.Equal(new object[] { live.gameObject }, ((ArrayList)table["OnMsgA"]).ToArray());
	}

	// Stage counts: Alps 5, Seoul 4, Paris 4, NewYork 3, Tokyo 3.
	[Theory]
	[InlineData(0, 13, 3, 0)]
	[InlineData(3, 10, 4, 2)]
	[InlineData(2, -6, 0, 3)]
	[InlineData(1, -10, 0, 0)]
	[InlineData(4, 2, 4, 2)]
	public void NormalizeMovesStageOverflowAcrossCitiesAndClamps(int city, int stage, int toCity, int toStage)
	{
		// Traced with the counts above: (0, 13) spends 5 on Alps and 4 each on Seoul and Paris,
		// landing on NewYork stage 0. (3, 10) runs past Tokyo and clamps to its last stage, 2. (2,
		// -6) backs through Seoul's 4 into Alps' 5, giving stage 3. (1, -10) runs out before Alps
		// and clamps to 0, 0.
		Doc.city = city;
		Doc.stage = stage;
		Doc.Normalize();
		Assert.Equal(new[] { toCity, toStage }, new[] { Doc.city, Doc.stage });
	}

	[Fact]
	public void CoordinateConvertsBetweenIndexPointAndWorld()
	{
		// Index 10 is x 3, y 1, as rows are 7 wide. Point (0, 0) sits at world (-5.7, 0.95), and
		// (-0.5, 2.5) falls in cell (3, 1).
		Assert.Equal(new Point { x = 3, y = 1 }, Coordinate.IndexToPuzzle(10));
		Assert.Equal(new Vector3(-5.7f, 0.95f, 0), Coordinate.PuzzleToWorld(new Point()));
		Assert.Equal(new Point { x = 3, y = 1 }, Coordinate.WorldToPuzzle(new Vector3(-0.5f, 2.5f, 0)));
		// All 56 cells, 7 columns by 8 rows, must round-trip through index and world. A column of
		// -1 or 7, or a row of -1 or 8, lies outside.
		for (int i = 0; i < 56; ++i)
		{
			Point p = Coordinate.IndexToPuzzle(i);
			Assert.True(Coordinate.Contains(p));
			Assert.Equal(i, Coordinate.PuzzleToIndex(p));
			Assert.Equal(p, Coordinate.WorldToPuzzle(Coordinate.PuzzleToWorld(p)));
		}
		foreach (Point outside in new[] { new Point { x = -1 }, new Point { x = 7 }, new Point { y = -1 }, new Point { y = 8 } })
			Assert.False(Coordinate.Contains(outside));
	}

	class Rec : State<List<string>, int>
	{
		public Rec(int id) : base(id) { }
		public override void Enter(List<string> log) { log.Add("enter" + getStateID()); }
		/// <summary>
		/// Execute reports true only for state 2, so Update's result shows which state ran.
		/// </summary>
		public override bool Execute(List<string> log) { log.Add("run" + getStateID()); return getStateID() == 2; }
		public override void Exit(List<string> log) { log.Add("exit" + getStateID()); }
	}

	static StateManager<List<string>, int> Machine(List<string> log, params Rec[] states)
	{
		StateManager<List<string>, int> m = new StateManager<List<string>, int>();
		m.setContext(log);
		foreach (Rec s in states) m.RegistState(s);
		return m;
	}

	[Fact]
	public void StateManagerSwitchesStatesAndUpdateRunsTheCurrentOne()
	{
		List<string> log = new List<string>();
		StateManager<List<string>, int> m = Machine(log, new Rec(1), new Rec(2));
		// With no current state, Update returns false and logs nothing.
		Assert.False(m.Update());
		m.SetCurrentState(1);
		m.SetCurrentState(2);
		Assert.True(m.Update());
		Assert.Equal(new[] { "enter1", "exit1", "enter2", "run2" }, log);
	}

	[Fact]
	public void SameStateIsIgnoredUnlessForcedAndUnknownOrDuplicateIdsKeepTheFirst()
	{
		List<string> log = new List<string>();
		Rec two = new Rec(2);
		// Two states share id 2, and the first one registered, two, should be kept.
		StateManager<List<string>, int> m = Machine(log, new Rec(1), two, new Rec(2));
		m.SetCurrentState(1);
		m.SetCurrentState(1);
		m.SetCurrentState(1, true);
		// Setting 1 again is ignored, forcing it exits and re-enters, and the unknown id 9 changes
		// nothing.
		m.SetCurrentState(9);
		m.SetCurrentState(2);
		Assert.Equal(new[] { "enter1", "exit1", "enter1", "exit1", "enter2" }, log);
		Assert.Same(two, m.getCurrentState());
	}

	[Fact]
	public void MonsterContainerSaveReplacesTheFileAndLoadReadsItBack()
	{
		Directory.CreateDirectory(saveFolder);
		string path = Path.Combine(saveFolder, "monsters.xml");
		new MonsterContainer { Monsters = new List<Monster> { new Monster(), new Monster(), new Monster() } }.Save(path);
		// A second save of one monster replaces the three-monster file rather than adding to it.
		new MonsterContainer { Monsters = new List<Monster> { new Monster() } }.Save(path);
		Assert.Single(MonsterContainer.Load(path).Monsters);
	}

	[Fact]
	public void WriteToXmlRewritesAnExistingFileOnly()
	{
		Application.streamingAssetsPath = Path.Combine(saveFolder, "StreamingAssets");
		string file = Path.Combine(Application.streamingAssetsPath, "gamexmldata.xml");
		new MonsterContainer().WriteToXml();
		Assert.False(File.Exists(file));
		Directory.CreateDirectory(Application.streamingAssetsPath);
		File.WriteAllText(file, "<data a=\"1\"><old /></data>");
		// With no file, WriteToXml creates nothing. With one, it replaces the root's attributes
		// and children with an empty rotation of x, y and z.
		new MonsterContainer().WriteToXml();
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		Assert.Equal("<data><rotation><x></x><y></y><z></z></rotation></data>", doc.DocumentElement.OuterXml);
	}
}
