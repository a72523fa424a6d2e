/*
 * Checks the notification queue: messages show one after another for their duration, and a message
 * sent with true as its third argument takes the place of those still waiting.
 */
using Xunit;

public class NotificationTests
{
	const string Text = "rootScene/notification/notificationText";

	[Fact]
	public void MessagesQueueAndShowOneAtATimeForTheirDuration()
	{
		Play.Start();
		Notification.Notify("first", 1);
		Notification.Notify("second", 1);
		Play.Do("wait 0.1");
		Assert.Equal("first", Play.Text(Text));
		// At 0.9 seconds the first one-second message still shows; by 1.1 seconds the second has
		// replaced it.
		Play.Do("wait 0.8");
		Assert.Equal("first", Play.Text(Text));
		Play.Do("wait 0.2");
		Assert.Equal("second", Play.Text(Text));
	}

	[Fact]
	public void AnInterruptingMessageReplacesTheQueue()
	{
		Play.Start();
		Notification.Notify("first", 1);
		Notification.Notify("second", 1);
		Play.Do("wait 0.1");
		Notification.Notify("urgent", 1, true);
		Play.Do("wait 0.1");
		Assert.Equal("urgent", Play.Text(Text));
		Play.Do("wait 1.3");
		Assert.Equal("urgent", Play.Text(Text));
	}
}
