/*
 * Reads and writes the main window's stored placement in the options repository's window
 * configuration.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;

namespace DeepL.Persistence.Option.Handling
{
    internal class WindowConfigurationHandling : IWindowConfigurationHandling
    {
        private readonly IRepository<Entities.Options> repository;

        /// <summary>
        /// The five placement values are read-only here; in this class they change only through
        /// SetPosition.
        /// </summary>
        public MainWindowState LastWindowState => repository.Entity.Configuration.Window.LastWindowState;

        public double? WindowLeft => repository.Entity.Configuration.Window.WindowLeft;
        
        public double? WindowTop => repository.Entity.Configuration.Window.WindowTop;

        public double? WindowHeight => repository.Entity.Configuration.Window.WindowHeight;

        public double? WindowWidth => repository.Entity.Configuration.Window.WindowWidth;

        public bool SetDefaultWindowSize
        {
            get => repository.Entity.Configuration.Window.SetDefaultWindowSize;
            set
            {
                // Saves only when the flag actually changes.
                if(repository.Entity.Configuration.Window.SetDefaultWindowSize != value)
                {
                    repository.Entity.Configuration.Window.SetDefaultWindowSize = value;
                    repository.Save();
                }
            }
        }

        public WindowConfigurationHandling(IRepository<Entities.Options> repository)
        {
            this.repository = repository;
        }

        /// <inheritdoc />
        public void SetPosition(MainWindowState windowState, double? left, double? top, double? width, double? height)
        {
            WindowConfiguration window = repository.Entity.Configuration.Window;
            window.LastWindowState = windowState;
            // Bounds are kept only for non-maximized states, so maximizing records the state but
            // leaves the last normal left, top, width and height in place; for example, a window
            // at 100,100 sized 800x600 that is then maximized still reads back those numbers for
            // restoring.
            if (windowState != MainWindowState.Maximized)
            {
                window.WindowLeft = left;
                window.WindowTop = top;
                window.WindowWidth = width;
                window.WindowHeight = height;
            }
            // The state is always saved, even when the bounds were skipped.
            repository.Save();
        }
    }
}
