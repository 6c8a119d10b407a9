// Upgradeable specs of weapons and active skills ("damage", "speed", "gas", ...).
public class WeaponBase
{
	public class Spec
	{
		public string name;

		private float value;	// value before any upgrade
		private int[] prices;	// prices[i]: price of level i + 1
		private float[] values;	// values[i]: value at level i + 1

		private int encLevel;

		public Spec(string name, float value)
			: this(name, value, null, null)
		{
		}

		public Spec(string name, float value, int[] prices, float[] values)
		{
			this.name = name;
			this.value = value;
			this.prices = prices;
			this.values = values;
		}

		// spriteId: the upgrade's icon in the shop, which nothing shows
		public Spec(string name, float value, int[] prices, float[] values, int spriteId)
			: this(name, value, prices, values)
		{
		}

		public int Level {
			get {
				int lv = SimpleEnc.decInt(encLevel);

				if (lv > MaxLevel)
					lv = MaxLevel;

				return lv;
			}
			set {
				encLevel = SimpleEnc.encInt(value);
			}
		}

		public int MaxLevel {
			get {
				return prices == null ? 0 : prices.Length;
			}
		}

		public float Value {
			get {
				int lv = Level;

				if (lv <= 0 || values == null)
					return value;

				return values[lv > values.Length ? values.Length - 1 : lv - 1];
			}
		}

		// price of the next level, 0 at the last one
		public int Price {
			get {
				int lv = Level;

				if (lv < MaxLevel)
					return prices[lv];

				return 0;
			}
		}
	}
}
