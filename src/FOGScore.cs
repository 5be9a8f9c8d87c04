/*
 * Serializable score record holding user, name, score, time and rank.
 */
using System;

[Serializable]
public class FOGScore {
	public double userId = 0;
	public string userName = "";
	public double score = 0;
	public double time = 0;
	public double rank = 0;
}
