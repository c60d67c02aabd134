// Stand-in for the NotificationCenter script: observers register a GameObject under a name, and a
// posted notification reaches each of them by SendMessage.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    readonly Dictionary<string, List<GameObject>> observers = new Dictionary<string, List<GameObject>>();

    static NotificationCenter() { Engine.ResetHooks.Add(() => defaultCenter = null); }

    public static NotificationCenter DefaultCenter { get { return defaultCenter ?? (defaultCenter = new NotificationCenter()); } }

    public class Notification
    {
        public string name;
        public Notification(string name) { this.name = name; }
    }

    public void AddObserver(GameObject observer, string name)
    {
        if (!observers.ContainsKey(name)) observers[name] = new List<GameObject>();
        if (!observers[name].Contains(observer)) observers[name].Add(observer);
    }

    public void RemoveObserver(GameObject observer, string name) { RemoveObserver(observer, name, false); }
    public void RemoveObserver(GameObject observer, string name, bool immediately)
    {
        if (observers.ContainsKey(name)) observers[name].Remove(observer);
    }

    /// <summary>
    /// The sender is dropped here, and the notification carries only its name; the
    /// NotificationCenter script records the sender in the notification it posts.
    /// </summary>
    public void PostNotification(GameObject sender, string name) { PostNotification(new Notification(name)); }
    public void PostNotification(Notification notification)
    {
        if (!observers.ContainsKey(notification.name)) return;
        observers[notification.name].RemoveAll(o => o == null);
        foreach (var o in observers[notification.name].ToList()) o.SendMessage(notification.name, notification, SendMessageOptions.DontRequireReceiver);
    }
}
