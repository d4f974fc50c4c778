/*
 * Separates the two quest categories, daily and story.
 */
namespace CoreData
{
    public enum QuestType
    {
        DAILY,
        STORY
    }
}
