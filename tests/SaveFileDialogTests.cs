/*
 * Shows the teste form from the SaveFileDialog namespace and checks it becomes visible at 300 by
 * 300 with its title before closing it.
 */
using System.Drawing;
using Xunit;

namespace Tests
{
    public class SaveFileDialogTests
    {
        [Fact]
        public void TesteOpensAs300By300WindowTitledTeste()
        {
            using (SaveFileDialog.teste lForm = new SaveFileDialog.teste())
            {
                lForm.Show();

                Assert.True(lForm.Visible);
                Assert.Equal(new Size(300, 300), lForm.Size);
                Assert.Equal("teste", lForm.Text);
                lForm.Close();
            }
        }
    }
}
