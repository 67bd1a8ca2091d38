/*
 * Declares storage keyed by string for string, int and float values, with key checks and deletion;
 * only GetInt has an overload taking defVal.
 */
using UnityEngine;

public interface IPrefsHandler
{
	bool HasKey(string key);

	void DeleteKey(string key);

	void SetString(string key, string val);

	string GetString(string key);

	void SetInt(string key, int val);

	int GetInt(string key);

	int GetInt(string key, int defVal);

	void SetFloat(string key, float val);

	float GetFloat(string key);
}
