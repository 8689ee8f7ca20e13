using System;

/// <summary>
/// A location object a story node can command: a string command or message, a gift, or an activity
/// state; the callback, when given, runs once the command is carried out.
/// </summary>
public interface IInvokableFromAction
{
	void Invokeable(string parameter, Action callback = null);

	void Invokeable(ModelRewardM3 gift, Action callback);

	void Invokeable(AI.CommonFishAI.ActivityState state);
}
