/*
 * Serializable specialization of EditorReorderableList for TranslationEntry items, with no members
 * of its own.
 */
using System;
namespace AldaRix
{
	[Serializable]
	public class TranslationEntryList : AldaRix.Editor.EditorReorderableList<TranslationEntry>
	{
	}
}
