// A world's monster generation, driven by MonsterGenerator.
public interface IMonsterGenInfo
{
	void init();

	// every unpaused frame with GameMap.Wave: queues the wave's monsters in MonsterGenInfo.Pending
	void GenUpdate(int wave);

	// forget the queue and start the current wave's generation over
	void clear();

	// true when that wave's monster points are spent and every queued monster has been popped
	bool IsGenEnd(int wave);
}
