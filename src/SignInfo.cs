/*
 * Pairs a date with an integer count, both stored exactly as passed to the constructor.
 */
using UnityEngine;
using System;

public class SignInfo
{

	public DateTime mDate;
	public int mTimes;
	public SignInfo(DateTime date,int times)
	{
		mDate = date;
		mTimes = times;
	}
}
