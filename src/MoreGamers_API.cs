/*
 * Declares callback delegate types for double, int, int array, bool, FOGUser and JSONObject
 * results, plus the APIMode enumeration.
 */
using UnityEngine;

public delegate void DoubleCallback (double response);

public delegate void IntegerArrayCallback(int[] response);
public delegate void IntegerCallback(int response);
public delegate void BoolCallback(bool success);
public delegate void UserCallback(FOGUser user);

public delegate void JSONCallback (JSONObject data);

public enum APIMode {
	Sandbox, Dev, Alpha, Beta, Live
}
