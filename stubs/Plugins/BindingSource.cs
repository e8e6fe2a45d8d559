// Stand-in for the InControl input plug-in's binding types, present only so the game's
// BindingSourceListener interface compiles; nothing creates bindings.
namespace InControl
{
	public abstract class BindingSource
	{
	}

	public class BindingListenOptions
	{
	}
}
