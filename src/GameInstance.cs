/*
 * An empty type; GameRetriever creates one on each DoFrame and returns it.
 */
using UnityEngine;

internal class GameInstance
{
	public GameInstance()
	{
	}
}
