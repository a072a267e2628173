/*
 * Code-behind for the TestScene workflow. The constructor builds the XAML-defined activity through
 * InitializeComponent, and SendResult exposes a boolean input argument.
 */
using System.Activities;
using System.Activities.XamlIntegration;

namespace ActivityLibrary2
{
    partial class TestScene
    {
        InArgument<bool> _SendResult;
        public TestScene()
        {
            this.InitializeComponent();
        }
        
        public InArgument<bool> SendResult
        {
            get { return this._SendResult; }
            set { this._SendResult = value; }
        }
    }
}
