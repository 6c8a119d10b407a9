/*
 * An active skill: action performs it and isImmediate answers a yes/no question for its callers.
 */
using UnityEngine;

public interface IActiveSkill
{
	void action();
	bool isImmediate();
}
