using UnityEngine;
/// <summary>
/// Story conversations; DialogueManager plays only YearsAgo37, YearsAgo24 and YearsAgo20_1, in that
/// order.
/// </summary>
public enum Conversation {

    NONE,
			
    YearsAgo37,
    YearsAgo26_2, //NOT USED because both of these belongs to the same story
    YearsAgo26_1,
    YearsAgo24,
    YearsAgo20_2, //NOT USED because both of these belongs to the same story
    YearsAgo20_1,
    YearsAgo10,
}
