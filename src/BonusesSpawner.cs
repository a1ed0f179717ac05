/*
 * Spawns pooled bonuses in time with the music. Every 0.1 s of game time it reads the audio
 * spectrum and converts one bin per spawner to a decibel-like level. When that level passes 70, a
 * bonus spawns at that spawner, and louder bins pick later entries of bonuses. Each pooled bonus
 * reports back through BonysDestroed, which adds score or a fail to the game controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusesSpawner : MonoBehaviour
{
    [SerializeField]
    private Bonus[] bonuses;

    [SerializeField]
    private GameObject[] spawners;

    [SerializeField]
    private GameController controller;

    [SerializeField]
    private AudioSource auidoSource;

    private float time;

    private BonusCache[] caches;

    private float[] samples = new float[sampleDataLength];

    /// <summary>
    /// Static, so it is already set when the instance initializer above sizes samples to 512.
    /// </summary>
    private static int sampleDataLength = 512;

    private float max = 0.000001f;

    private void Awake()
    {
        caches = new BonusCache[bonuses.Length];

        for (int i = 0; i < bonuses.Length; i++)
        {
            // Each bonus type gets its own pool of 20 prebuilt, inactive instances parented under
            // this spawner.
            caches[i] = new BonusCache(20, bonuses[i], this);
        }
    }

    public void Reset()
    {
        time = 0;
        max = 0.000001f;
    }

    public void Stop()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (controller.isGameStarted)
        {
            time += Time.deltaTime;
            max *= 0.9f;
            if (time > 0.1f)
            {
                auidoSource.GetSpectrumData(samples, 0, FFTWindow.Blackman);

                for (int i = 0; i < spawners.Length; i++)
                {
                    // Spawners read evenly spaced bins; 4 spawners read bins 0, 128, 256 and 384.
                    int index = i * (sampleDataLength / spawners.Length);

                    float sum = 0f;

                    if (samples[index] > 0.00001f)
                    {
                        // 20·log10 plus 100, so a bin value of 0.1 gives 80; bins at or below
                        // 0.00001 stay 0 and never spawn.
                        sum = Mathf.Log10(samples[index]) * 20;
                        sum += 100f;
                    }

                    if (sum > 70)
                    {
                        Spawn(i, sum);
                    }

                    if (sum > max)
                    {
                        max = sum;
                    }
                }

                // Subtracting instead of zeroing keeps leftover time, but at most one sampling
                // pass runs per frame.
                time -= 0.1f;
            }
        }
    }

    public void Spawn(int spawner, float power)
    {
        power -= 70;
        // Maps levels 70 to 90 onto the bonus list: with 3 types, a level of 80 gives (10/20)·3 =
        // 1.5, so index 1, and values above 90 clamp to the last type.
        int level = (int)(power / 20f * bonuses.Length);

        if (level < 0)
        {
            level = 0;
        }
        else if (level > bonuses.Length - 1)
        {
            level = bonuses.Length - 1;
        }

        Bonus bon = caches[level].Get();

        bon.transform.position = spawners[spawner].transform.position;
    }

    public void BonysDestroed(bool byPlayer)
    {
        if (byPlayer)
        {
            controller.AddScore(2f);
        }
        else
        {
            controller.AddFail();
        }
    }

    public class BonusCache
    {
        private BonusesSpawner bonusesSpawner;
        private Bonus template;

        private LinkedList<Bonus> bonuses;

        public BonusCache(int size, Bonus temp, BonusesSpawner owner)
        {
            template = temp;
            bonusesSpawner = owner;
            bonuses = new LinkedList<Bonus>();
            for (int i = 0; i < size; i++)
            {
                Bonus newBonus = CreateBonus();
                bonuses.AddLast(newBonus);
            }
        }

        /// <summary>
        /// Reuses the oldest returned instance, or builds a new one when the pool is empty, so a
        /// pool can grow beyond its initial 20.
        /// </summary>
        public Bonus Get()
        {
            Bonus bonus;
            if (bonuses.Count > 0)
            {
                bonus = bonuses.First.Value;
                bonuses.RemoveFirst();
            }
            else
            {
                bonus = CreateBonus();
            }

            bonus.gameObject.SetActive(true);

            return bonus;
        }

        public Bonus CreateBonus()
        {
            Bonus newBonus = Instantiate(template, bonusesSpawner.transform, false);

            newBonus.Init(this);
            newBonus.OnEnd += bonusesSpawner.BonysDestroed;
            newBonus.gameObject.SetActive(false);
            return newBonus;
        }

        public void PutBack(Bonus bonus)
        {
            bonuses.AddLast(bonus);
            bonus.gameObject.SetActive(false);
        }
    }
}
