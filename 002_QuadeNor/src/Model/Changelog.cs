namespace QuadeNor.Model
{
    /// <summary>
    /// The catalogue's changelog text for one version.
    /// </summary>
    public class Changelog
    {
        public Changelog(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
