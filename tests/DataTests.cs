/*
 * Checks two rules against the live singletons. RecordInfo.Normalize must rebuild saved city
 * records in StageContainer's order. In the started main scene, a vertical drag over the first
 * city row must turn the city scroll window one page rather than open the stage view.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: records matched to the stage data, and the city list's scroll.
/// </summary>
public class DataTests : GameTest
{
	[Fact]
	public void NormalizeKeepsSavedRecordsAddsMissingOnesAndUnlocksOnlyTheFirstCity()
	{
		RecordInfo info = new RecordInfo();
		Records seoul = new Records { name = "Seoul", records = new[] { new Record { number = 2, state = 3, hint = true } } };
		// A saved city absent from the stage data should be dropped, and the saved Seoul entry
		// should be kept as the same object and filled out to its stage count.
		info.list.Add(new Records { name = "Atlantis" });
		info.list.Add(seoul);

		StageContainer stages = Singleton<StageContainer>.Instance;
		info.Normalize(stages);

		Assert.Equal(stages.ListInfo.ConvertAll(c => c.name), info.list.ConvertAll(r => r.name));
		Assert.False(info.list[0].IsLocked());
		Assert.Same(seoul, info.GetCityInfo("Seoul"));
		Assert.True(seoul.IsLocked());
		Assert.Equal(stages[1].listStage.Count, seoul.records.Length);
		Assert.True(seoul.GetRecordInfoByTagNum(2).hint);
		Assert.Equal(3, seoul.AchievementCount());
		Assert.Equal(0, info.list[0].AchievementCount());
	}

	[Fact]
	public void DragOnTheCityListScrollsAPageInsteadOfEnteringACity()
	{
		StartMainScene();
		CityController city = SingletonMonoBehaviour<CityController>.Instance;
		Vector3 start = city.listCityItem[0].transform.position;
		EngineHost.Press(EngineHost.ScreenPoint(start));
		// The drag moves 60 world units straight up from the first row, then is released and given
		// 1.5 s to settle.
		EngineHost.Drag(EngineHost.ScreenPoint(start + Vector3.up * 60));
		EngineHost.Release();
		EngineHost.Run(1.5f);

		Assert.False(city.scrollWindow.marginLock);
		Assert.Equal(1, city.scrollWindow.GetScrollIndex());
		Assert.Equal(Vector3.one, city.container.transform.localScale);
		Assert.Equal(Vector3.zero, SingletonMonoBehaviour<StageController>.Instance.container.transform.localScale);
	}
}
