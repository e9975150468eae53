/*
 * Data holder that pairs an id, a name and a text value with a LightDisplay flag. It has no
 * behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrivoNia
{
    public class ParameterData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public bool LightDisplay { get; set; }
    }
}
