/*
 * Declares a single-method contract through which an implementer receives a Player.Status value.
 */
using UnityEngine;

public interface IStatus
{
	void setStatus(Player.Status status);
}
