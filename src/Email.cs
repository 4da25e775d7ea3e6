/*
 * A mail of the player's mailbox (GameRunningData.emails). The stand-alone game reads none, so it
 * carries no content yet.
 */

public class Email
{
}
