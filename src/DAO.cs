// Namespace of the game's data access objects; the popups name it with `using DAO;`.
namespace DAO
{
}
