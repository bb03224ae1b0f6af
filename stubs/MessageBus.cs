// Stand-in for Foundatio's message bus, which no registry here serves; nothing calls a member.
namespace Foundatio.Messaging
{
    public interface IMessageBus
    {
    }

    public class InMemoryMessageBus : IMessageBus
    {
    }
}
