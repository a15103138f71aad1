/*
 * Starts one looping ambient sound when the object starts, choosing it by the current level's
 * season, and then sets that sound's volume to ambientVolume. Effect.Instance.Play returns a
 * source id, and -1 is kept as the mark for no sound, so the volume is set only when a branch
 * started something.
 */
using UnityEngine;

public class AmbientFx : MonoBehaviour
{
    public float ambientVolume;
    int aSrcId;

    void Start()
    {
        // Stays -1 for summer on level 1 and for any season not listed below, which skips the
        // volume call at the end.
        aSrcId = -1;
        if (LevelInfo.Instance.season == LevelInfo.seasonType.summer)
        {
            if(LevelInfo.Instance.level != 1)
                aSrcId = Effect.Instance.Play(Effect.sn.forest, true);
        }
        else if (LevelInfo.Instance.season == LevelInfo.seasonType.underGround)
        {
            aSrcId = Effect.Instance.Play(Effect.sn.cave, true);
        }
        else if (LevelInfo.Instance.season == LevelInfo.seasonType.desert)
        {
            aSrcId = Effect.Instance.Play(Effect.sn.desertWind, true);
        }
        else if (LevelInfo.Instance.season == LevelInfo.seasonType.floatingIslands)
        {
            aSrcId = Effect.Instance.Play(Effect.sn.beach, true);
        }
        else if (LevelInfo.Instance.season == LevelInfo.seasonType.winter)
        {
            // Random.Range with ints excludes 100, so 51..99 (49 of 100 draws) picks winter1 and
            // 0..50 (51 of 100) picks winter2.
            if (Random.Range(0, 100) > 50)
                aSrcId = Effect.Instance.Play(Effect.sn.winter1, true);
            else
                aSrcId = Effect.Instance.Play(Effect.sn.winter2, true);
        }
        else if (LevelInfo.Instance.season == LevelInfo.seasonType.mistyIslands)
        {
            aSrcId = Effect.Instance.Play(Effect.sn.swarm, true);
        }
        else if (LevelInfo.Instance.season == LevelInfo.seasonType.techno)
        {
            aSrcId = Effect.Instance.Play(Effect.sn.eForest, true);
        }

        if (aSrcId > -1)
        {
            Effect.Instance.SetSourceVolume(aSrcId, ambientVolume);
        }
    }
    void Update()
    {
    }
}
