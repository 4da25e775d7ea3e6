/*
 * Stand-in for the game-server client SDK's callback type: every server call answers through an
 * EventResult with the reply's parts in args[0..].
 */
public delegate void EventResult(params string[] args);
