/*
 * Spawner placed in the scene: on a random share of unpaused frames it counts time and, when its
 * random interval passes, spawns the monster GameMap.popMonster returns at its own x position and
 * applies that entry's status multipliers.
 */
using UnityEngine;
public class MonsterPop : MonoBehaviour
{
    private float curTime = 0f;
    private float nextGenTime = 0f;
    public float delay;
    public MonsterPop()
    {
    }
    private void Start()
    {       
    }

    private void Update()
    {
        if (GameMap.IsPause)
        {
            return;
        }
        // Skips the frame when the random draw is 0, which thins out how often the timer advances.
        if(MathUtil.random(0,2) == 0){
            return;
        }
        if (GameMap.MonsterCount <= 1)
        {
            // With at most one monster left the wait drops to zero, so the next counted frame
            // spawns.
            nextGenTime = 0;
        }
        curTime += Time.deltaTime;
        if (nextGenTime <= curTime)
        {
            curTime = 0;
            if (GameMap.IsSkipMode)
            {
                nextGenTime = MathUtil.random(.1f, .35f);
            }
            else
            {
               
                nextGenTime = MathUtil.random(.15f, .6f);
            }
            generateMonster(GameMap.popMonster());
        }
    }

    private void generateMonster(MonsterEnum monster)
    {
        if (monster == null || monster.kind == MonsterEnum.Kind.None)
        {
            return;
        }
        GameObject monsterObject = ObjectPool.Obtain(monster.kind.ToString());
        monsterObject.transform.parent = transform;
        // x is the spawner's, y keeps the prefab's own value, and z gets a small random value.
        monsterObject.transform.localPosition = new Vector3(0, monsterObject.transform.localPosition.y, MathUtil.random(0.0001f, .9999f));
        monsterObject.transform.parent = GameMap.instance.transform;
        //정상적으로 소환됐으면.. ㅎㅎ        
        Monster monsterScript = monsterObject.GetComponent<Monster>();
        if (monsterScript == null)
        {
            Debug.LogError(monster.kind.ToString() + " has not script!");
            return;
        }
        // Scales the pooled monster's stats by the popped entry's multipliers.
        monsterScript.BonusStatus = monster.status;
    }
}
