/*
 * Statis is one launcher entry: ImagePath holds the path of its image and ApplicationPath the
 * program to start. Both stay null until they are set.
 */
namespace WpfDemo1
{
    public class Statis
    {
        public Statis()
        {
        }

        private string imagePath;
        public string ImagePath {
            set { imagePath = value; }
            get { return imagePath; }
        }
        private string applicationPath;
        public string ApplicationPath {
            set { applicationPath = value; }
            get { return applicationPath; }
        }
    }
}
