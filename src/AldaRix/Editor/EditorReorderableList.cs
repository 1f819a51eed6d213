/*
 * Declares an empty, serializable generic class that has no members of its own.
 */
using UnityEngine;

namespace AldaRix.Editor
{
	[System.Serializable]
	public class EditorReorderableList<T>
	{
	}
}
