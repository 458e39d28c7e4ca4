// Stand-in for the analytics service (no analytics server on this machine): prints the events it is sent.
using System;

public class GAStats : MonoBehaviourSingleton<GAStats>
{
    public void SendEvent(string category, string action)
    {
        Console.WriteLine("[stats] " + category + "/" + action);
    }

    public void SendEvent(string category, string action, string label)
    {
        Console.WriteLine("[stats] " + category + "/" + action + "/" + label);
    }
}
