/*
 * Key-value source: Refresh updates its data, and GetValue returns a string for a key.
 */
using UnityEngine;

public interface IDataProvider {
	void Refresh();
	string GetValue(string key);
} 
