namespace WebLayout
{
    public partial class SignIn
    {
        protected global::WebLayout.usercontrols.WUCSignIn SignInControl1;
    }
}
