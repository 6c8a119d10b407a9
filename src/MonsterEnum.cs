using System;

// A monster waiting to appear: its kind (also its pool prefab name) and the bonus rates of its wave.
public class MonsterEnum
{
	public enum Kind
	{
		None,
		Zombie, ZombieKing,
		RedSlime, RedSlimeKing,
		BlueSlime, BlueSlimeKing,
		DarkBat,
		DeathMouth, DeathMouthKing,
		CrawlZombie,
		Worm, WormKing,
		SpiderZombie,
		HammerZombie, HammerZombieKing,
		BlackWorm, BlackWormKing,
		DarkMagician,
		FlyingCrab, FlyingCrabKing,
		SawZombie, SawZombieKing,
		Snail, SnailKing,
		DeathEye, DeathEyeKing,
		ThreeEyes, ThreeEyesKing,
		SnowMan, SnowManKing,
		BlackBird, BlackBirdKing,
		AntennaEyes, AntennaEyesKing,
		BadBoy, BadBoyKing,
		Spider, SpiderKing,
		AxZombie, AxZombieKing,
		DarkSnowMan, DarkSnowManKing,
		Octopus, OctopusKing,
		YellowSnail, YellowSnailKing,
	}

	[Flags]
	public enum Type
	{
		Walk = 1,
		Fly = 2,
		Zombie = 32,
		// every zombie kind is a Box or an IceFurnace body: the ZOMBIE BONE critical (ZombieArrow) applies to them
		Box = 4 | Zombie,
		IceFurnace = 8 | Zombie,
		Float = 16,
	}

	// multipliers applied to a monster's base stats (Monster.applyBonusStatus)
	public class StatusRate
	{
		public float hp;
		public float atk;
		public float atkSpeed;
		public float exp;
		public float def;
		public float gold;
		public float speed;

		public StatusRate()
		{
			reset();
		}

		public StatusRate(StatusRate other)
		{
			hp = other.hp;
			atk = other.atk;
			atkSpeed = other.atkSpeed;
			exp = other.exp;
			def = other.def;
			gold = other.gold;
			speed = other.speed;
		}

		public void reset()
		{
			hp = atk = atkSpeed = exp = def = gold = speed = 1.0f;
		}
	}

	// applied by every Monster.init: no change
	public static StatusRate DefaultStatus = new StatusRate();

	public Kind kind;
	public StatusRate status;

	public MonsterEnum(Kind kind, StatusRate status)
	{
		this.kind = kind;
		this.status = status;
	}
}
