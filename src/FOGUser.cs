/*
 * Serializable user record; onGetUser stores one in FOG.API.user.
 */
using System;

[Serializable]
public class FOGUser {
	public double userId = 0;
	public string userName = "";
	public string country = "";
	public double xp = 0;
	public double coins = 0;
	public bool isAdmin = false;
}
