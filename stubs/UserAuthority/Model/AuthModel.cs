// Stand-in for `UserAuthority.Model.AuthModel` of the outside user-rights service (not in this
// repository): the program only keeps lists of it and passes them on, so it has no members.
namespace UserAuthority.Model
{
    /// <summary>One user right.</summary>
    public class AuthModel
    {
    }
}
