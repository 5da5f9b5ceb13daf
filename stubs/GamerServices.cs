// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and marketplace),
// which MonoGame does not have. There is no service here: the game stays unpaid (trial),
// nobody is signed in, and the marketplace and sign-in panes never open.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        //le jeu n'est pas acheté ; seul un test peut le changer
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        //personne n'est connecté
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        SignedInGamer()
        {
        }

        public bool IsSignedInToLive
        {
            get { return false; }
        }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }
}
