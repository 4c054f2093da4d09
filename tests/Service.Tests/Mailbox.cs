using System.IO;
using System.Linq;

// The messages that the mail receiver started by run.sh has kept: the first that holds the text.
static class Mailbox
{
    public static string Find(string text)
    {
        // Null when no message holds the text. The order of the files is not defined.
        return Directory.GetFiles("/var/mail/backend/new").Select(File.ReadAllText).FirstOrDefault(m => m.Contains(text));
    }
}
