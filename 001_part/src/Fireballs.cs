/*
 * Pools particle effects so they can be replayed without instantiating at runtime. Start creates
 * EffectsAll paused copies of each of four prefabs at the origin and stores them in static arrays.
 * Each static Cast method moves the next pooled copy into place, plays it and advances that kind's
 * cursor through ProssesEffect, reusing copies round-robin. CurrentEffect holds one cursor per
 * kind: 0 fireball, 1 explosion, 2 dust, 3 blood. Start must run before any Cast call, because the
 * arrays are empty until then.
 */
using UnityEngine;

[System.Serializable]
public class Fireballs : MonoBehaviour
{

    /// <summary>
    /// Sets the pool size for each effect kind. The static arrays below are sized from it when the
    /// class loads, so changing it later does not resize them.
    /// </summary>
    public static System.Int32 EffectsAll = 5;
    [System.NonSerialized]
    int EffectsAllCount = 0;

    public static System.Int32[] CurrentEffect = new System.Int32[10];
    [System.NonSerialized]
    public static System.Int32 EffectN = 0;

    public GameObject FireBall;
    public GameObject Explosion;
    public GameObject Dust;
    public GameObject Blood;

    public static GameObject[] FireBalls = new GameObject[EffectsAll];
    public static GameObject[] Explosions = new GameObject[EffectsAll];
    public static GameObject[] Dusts = new GameObject[EffectsAll];
    public static GameObject[] Bloods = new GameObject[EffectsAll];

    public virtual void Start()
    {
        // Fills each pool from the last slot to the first, and Pause holds each copy until a Cast
        // method calls Play.
        EffectsAllCount = EffectsAll;
        while (EffectsAllCount != 0)
        {
            FireBalls[EffectsAllCount - 1] = GameObject.Instantiate(FireBall, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
            ((ParticleSystem)FireBalls[EffectsAllCount-1].GetComponent(typeof(ParticleSystem))).Pause();
            EffectsAllCount--;
        }

        EffectsAllCount = EffectsAll;
        while (EffectsAllCount != 0)
        {
            Explosions[EffectsAllCount - 1] = GameObject.Instantiate(Explosion, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
            ((ParticleSystem)Explosions[EffectsAllCount-1].GetComponent(typeof(ParticleSystem))).Pause();
            EffectsAllCount--;
        }

        EffectsAllCount = EffectsAll;
        while (EffectsAllCount != 0)
        {
            Dusts[EffectsAllCount - 1] = GameObject.Instantiate(Dust, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
            ((ParticleSystem)Dusts[EffectsAllCount-1].GetComponent(typeof(ParticleSystem))).Pause();
            EffectsAllCount--;
        }

        EffectsAllCount = EffectsAll;
        while (EffectsAllCount != 0)
        {
            Bloods[EffectsAllCount - 1] = GameObject.Instantiate(Blood, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
            ((ParticleSystem)Bloods[EffectsAllCount-1].GetComponent(typeof(ParticleSystem))).Pause();
            EffectsAllCount--;
        }
    }

    public static void CastFireBall(Transform where, Vector3 to, float Dam)
    {
        EffectN = 0;
        FireBalls[CurrentEffect[EffectN]].transform.position = where.position;
        ((ParticleSystem)FireBalls[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem))).Play();
        ((FireballFly)FireBalls[CurrentEffect[EffectN]].GetComponent(typeof(FireballFly))).FireballInputs(to, Dam);
        ProssesEffect(EffectN);
        // The mana cost is ten times GameStat.Skills[5], so skill 3 costs 30 MP.
        GameStat.PlayerMP = GameStat.PlayerMP - GameStat.Skills[5] * 10;
    }
    public static void CastExplosion(Transform where)
    {
        EffectN = 1;
        Explosions[CurrentEffect[EffectN]].transform.position = where.position;
        ((ParticleSystem)Explosions[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem))).Play();
        ((ParticleSystem)Explosions[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem))).startSize = GameStat.Skills[5] * 1;
        ProssesEffect(EffectN);
    }
    public static void CastDust(Transform where)
    {
        EffectN = 2;

        Dusts[CurrentEffect[EffectN]].transform.position = where.position;
        (Dusts[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
        ProssesEffect(EffectN);
    }

    /// <summary>
    /// These Vector3 overloads let callers pass a point directly, as AttackInteract does with a
    /// raycast hit point.
    /// </summary>
    public static void CastDust(Vector3 where)
    {
        EffectN = 2;

        Dusts[CurrentEffect[EffectN]].transform.position = where;
        (Dusts[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
        ProssesEffect(EffectN);
    }
    public static void CastBlood(Transform where)
    {
        EffectN = 3;

        Bloods[CurrentEffect[EffectN]].transform.position = where.position;
        ((ParticleSystem)Bloods[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem))).Play();
        ProssesEffect(EffectN);
    }
    public static void CastBlood(Vector3 where)
    {
        EffectN = 3;
        Bloods[CurrentEffect[EffectN]].transform.position = where;
        (Bloods[CurrentEffect[EffectN]].GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
        ProssesEffect(EffectN);
    }

    public static void ProssesEffect(int mode)
    {
        // Cycles round-robin: with EffectsAll at 5 the cursor runs 0 to 4 and wraps to 0, so a
        // sixth cast reuses the first copy even if it is still playing.
        if (CurrentEffect[mode] < EffectsAll-1)
            CurrentEffect[mode]++;
        else
            CurrentEffect[mode] = 0;
    }

}
