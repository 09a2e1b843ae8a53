/*
 * Class with only an empty constructor, holding no state or behaviour.
 */
using UnityEngine;

public class Exc_Top_GameExecutor
{
	public Exc_Top_GameExecutor()
	{
	}
}
