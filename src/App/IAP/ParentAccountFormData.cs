/*
 * Carries the parent's signup fields to SignupAccountManager and turns the per-field validation
 * errors it receives into a single newline-separated message.
 */
namespace Fenremex.App.IAP
{
    public struct ParentAccountFormData
    {
        public string name;
        public string email;
        public string password;

        public ParentAccountFormData(string name, string email, string password)
        {
            this.name = name;
            this.email = email;
            this.password = password;
        }

        public override string ToString()
        {
            return string.Format("[ParentAccountFormData] name: {0}, email: {1}, password: {2}", this.name, this.email, this.password);
        }
    }

    public class ParentAccountFormErrors
    {
        /// <summary>
        /// Field names match the "form_errors" JSON keys so that deserialization can fill them; a
        /// key that is missing leaves its field null.
        /// </summary>
        public string[] fullname;
        public string[] email_address;
        public string[] password;

        /// <summary>
        /// Email errors come first, then name, then password, one per line. Each group after email
        /// is prefixed with a newline, so without email errors the text starts with one. Example:
        /// email ["taken"] and password ["short"] give "taken\nshort"; all fields null give an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            string formattedError = string.Empty;
            if (email_address != null && email_address.Length > 0)
            {
                formattedError = string.Join("\n", email_address);
            }

            if (fullname != null && fullname.Length > 0)
            {
                formattedError += "\n" + string.Join("\n", fullname);
            }

            if (password != null && password.Length > 0)
            {
                formattedError += "\n" + string.Join("\n", password);
            }

            return formattedError;
        }
    }
}
