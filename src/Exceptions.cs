// Named by the wrappers' usings only: nothing in this part throws or catches, so it holds no type.
namespace Bralatro.Snx.Automation.Exceptions
{
}
