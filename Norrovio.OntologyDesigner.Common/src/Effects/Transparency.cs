/*
 * WPF shader effect that draws its input through a compiled pixel shader loaded once from an
 * embedded resource. Its Opacity value defaults to 0.5 and feeds shader constant register 0. All
 * instances share the one PixelShader, and each constructor pushes the current Input and Opacity
 * values into it.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Norrovio.OntologyDesigner.Common.Effects
{
    public class Transparency: ShaderEffect
    {
        private static PixelShader pixelShader;

        static Transparency()
        {
            pixelShader = new PixelShader();

            InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(Transparency), 0);
            OpacityProperty = DependencyProperty.Register("Opacity", typeof(double), typeof(Transparency), new UIPropertyMetadata(0.5, PixelShaderConstantCallback(0)));

            // The name must match the namespace path of the embedded .cso resource.
            System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Effects.Resources.Transparency.cso");
            pixelShader.SetStreamSource(s);
        }

        public Transparency()
        {
            PixelShader = pixelShader;
            // Without these calls the shader would not receive the property defaults until a value
            // is first set.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(OpacityProperty);
        }

        public Brush Input
        {
            get
            {
                return (Brush)GetValue(InputProperty);
            }

            set
            {
                SetValue(InputProperty, value);
            }
        }

        public double Opacity
        {
            get
            {
                return (double)GetValue(OpacityProperty);
            }

            set
            {
                SetValue(OpacityProperty, value);
            }
        }

        public static readonly DependencyProperty InputProperty;

        public static readonly DependencyProperty OpacityProperty;
    }
}
