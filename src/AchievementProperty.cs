/// <summary>
/// A named counter that is active once its value compares to the activation value as its
/// condition says.
/// </summary>
public class AchievementProperty
{
	/// <summary>
	/// Any value other than GreaterThan and LessThan falls to the equality test.
	/// </summary>
	public enum ActivationCondition { GreaterThan, LessThan, EqualTo }

	public string PropertyName;
	public int CurrentPropertyValue;
	public int InitialValue;
	public ActivationCondition ActivationMode;
	public int ActivationValue;
	public string[] PropertyTags;

	public AchievementProperty(string name, int initialValue, ActivationCondition mode, int activationValue, string[] tags)
	{
		PropertyName = name;
		InitialValue = initialValue;
		// The current value starts at the initial value, which Reset restores.
		CurrentPropertyValue = initialValue;
		ActivationMode = mode;
		ActivationValue = activationValue;
		PropertyTags = tags;
	}

	/// <summary>
	/// Properties made without tags get a null PropertyTags.
	/// </summary>
	public AchievementProperty(string name, int initialValue, ActivationCondition mode, int activationValue)
		: this(name, initialValue, mode, activationValue, null)
	{
	}

	public bool isPropertyActive()
	{
		switch (ActivationMode)
		{
		// Comparisons are strict: with GreaterThan and an activation value of 10, the property is
		// active at 11 but not at 10.
		case ActivationCondition.GreaterThan: return CurrentPropertyValue > ActivationValue;
		case ActivationCondition.LessThan: return CurrentPropertyValue < ActivationValue;
		default: return CurrentPropertyValue == ActivationValue;
		}
	}

	public void Reset()
	{
		CurrentPropertyValue = InitialValue;
	}
}
