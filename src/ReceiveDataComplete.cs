/*
 * Callback that is handed the BinaryWebRequest of type T once it completes.
 */
using UnityEngine;

public delegate void ReceiveDataComplete<T>(BinaryWebRequest<T> req);
