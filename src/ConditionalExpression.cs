// Namespace of the game's condition helpers; the requests and popups name it with `using ConditionalExpression;`.
namespace ConditionalExpression
{
}
