// Stand-in for the analytics service: it prints each hit on one line and sends nothing.
using System;

public class Analytics
{
	static readonly Analytics instance = new Analytics();

	public static Analytics GetInstance() { return instance; }
	public void SendScreen(string name) { Console.WriteLine("Analytics screen: " + name); }
	public void SendEvent(string category, string action) { Console.WriteLine("Analytics event: " + category + ", " + action); }
}
