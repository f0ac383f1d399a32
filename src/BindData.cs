/*
 * Callback type that fills an item's GameObjects from one data value of type T.
 */
using UnityEngine;

public delegate void BindDataHandler<T>(GameObject[] itemComponents, T data);
