/*
 * Identifies a caller by user id and application id.
 */
namespace GALREVAN.Framework.Common
{
    public record Actor(string UserId, string ApplicationId);
}
