using UnityEngine;
using Xunit;

// Everything in a game comes from the pool, and a released (or self-deactivated) instance is used again.
public class PoolTests : GameTestBase
{
    [Fact]
    public void ReleasedInstancesAreReusedAndStartedAgain()
    {
        PlayerData.instance();
        Engine.Spawn("GameMap");
        Engine.Spawn("AudioManager");
        ObjectPool.Obtain("PlayerGunner").transform.parent = GameMap.instance.transform;
        PlayerData.reset();

        Monster first = ObjectPool.Obtain("Zombie").GetComponent<Monster>();
        Monster second = ObjectPool.Obtain("Zombie").GetComponent<Monster>();
        Assert.NotSame(first, second);
        Assert.Equal(2, ObjectPool.ObtainCount("Zombie"));
        // Each monster takes its own HP bar from the pool, so the bar count follows the monster
        // count.
        Assert.Equal(2, ObjectPool.ObtainCount("HPBar"));
        Assert.Equal(2, GameMap.MonsterCount);     // StartPoolItem ran: each monster registered itself

        // Hurt before release, so the full bar after reuse shows the HP was started again.
        first.damaged(first.bodyCollider[0], 30);
        // Releasing the monster hands its HP bar back too.
        first.release();
        Assert.Equal(1, ObjectPool.ObtainCount("Zombie"));
        Assert.Equal(1, ObjectPool.ObtainCount("HPBar"));

        Monster again = ObjectPool.Obtain("Zombie").GetComponent<Monster>();
        Assert.Same(first, again);
        Assert.Equal(1f, again.GetComponentInChildren<HPBar>().sprite.scale.x);   // started again with full HP
        Assert.Equal(2, ObjectPool.ObtainCount("Zombie"));

        // a bullet that hands itself back by deactivating is free again
        GameObject bullet = ObjectPool.Obtain("DP24Bullet");
        bullet.SetActive(false);
        Assert.Same(bullet, ObjectPool.Obtain("DP24Bullet"));
        // An unknown name gives null and a log line, not an exception.
        Assert.Null(ObjectPool.Obtain("NoSuchPrefab"));
        Assert.Contains("no prefab NoSuchPrefab", TakeLog());
    }
}
