/*
 * Serializable crate data: a flag plus sprite and name arrays, with no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class Box
{
	public bool gold;

	public Sprite[] items;

	public Sprite[] groups1;

	public string[] itemsNameGroups1;

	public Sprite[] groups2;

	public string[] itemsNameGroups2;
}
