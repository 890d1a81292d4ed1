/*
 * Holds the player's current position (city and stage), hint index, move count, app focus flag,
 * current record and config as one shared document. Normalize moves a stage index that runs past
 * either end of a city into the neighbouring city, using the stage lists from StageContainer.
 * FreeHintsNotificaton and Update have empty bodies.
 */
using UnityEngine;

/// <summary>
/// App document class singleton.
/// </summary>
public class AppDocument : Singleton<AppDocument> {
    public int city;
    public int stage;
    public int hintIndex;
    public int moveCount;
    public bool focus = true;

    public Record currentRecord = new Record();
    public Config config = new Config();

    public AppDocument() {
        city = 0;
        stage = 0;
        hintIndex = 0;
        moveCount = 0;

		currentRecord.Init ();
    }

    public void Normalize() {
        // Overflow carries forward: if city 0 has 10 stages and stage is 12, remain is 2, so the
        // position becomes city 1, stage 2; the loop repeats while the stage is still too large.
        while (stage >= Singleton<StageContainer>.Instance[city].listStage.Count) {
            int remain = stage - Singleton<StageContainer>.Instance[city].listStage.Count;
            ++city;
            stage = remain;

            // Past the last city, the position clamps to the last stage of the last city.
            if (city >= Singleton<StageContainer>.Instance.ListInfo.Count) {
                city = Singleton<StageContainer>.Instance.ListInfo.Count-1;
                stage = Singleton<StageContainer>.Instance[city].listStage.Count - 1;
            }
        }

        // Underflow borrows backward: with city 1, stage -1 and 10 stages in city 0, the position
        // becomes city 0, stage 9.
        while(stage < 0) {
            --city;
            if (city >= 0) {
                stage = Singleton<StageContainer>.Instance[city].listStage.Count + stage;
            } else {
                // Running below the first city resets to the very first stage.
                city = 0;
                stage = 0;
            }
        }
    }

    public void FreeHintsNotificaton() {
    }

    public void Update(bool activate) {
    }
}
