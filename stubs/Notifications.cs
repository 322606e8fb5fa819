// Stand-in for the Area730 device notifications plug-in: the device keeps one notification per id,
// a later one with the same id replacing it. Each scheduled one is printed, and so is cancelling.
using System;
using System.Collections.Generic;

namespace Area730.Notifications {

	public class Notification {
		internal int id;
		internal string title;
		internal string text;
		internal TimeSpan delay;
	}

	public class NotificationBuilder {
		private readonly Notification notification;

		public NotificationBuilder(int id, string title, string text) {
			notification = new Notification { id = id, title = title, text = text };
		}

		public NotificationBuilder setDelay(TimeSpan delay) {
			notification.delay = delay;
			return this;
		}

		public Notification build() {
			return notification;
		}
	}

	public static class AndroidNotifications {
		internal static readonly SortedDictionary<int, Notification> scheduled = new SortedDictionary<int, Notification>();

		public static void scheduleNotification(Notification notification) {
			scheduled[notification.id] = notification;
			Console.WriteLine("notification " + notification.id + " in " + notification.delay + ": " + notification.title);
		}

		public static void cancelAll() {
			scheduled.Clear();
			Console.WriteLine("notifications: all cancelled");
		}
	}
}
