/*
 * Marked Serializable so that an int array can be stored as one object.
 */
using System;

[Serializable]
public class ArrayIndexes {
	public int[] indexes;
}
