// Stand-in for PC Monitor's plug-in API (MM.Monitor.Client): the groups and items that a plug-in
// returns for the app to show. Each prints as one readable line, as the agent stand-in shows it.
using System.Collections.Generic;

namespace MM.Monitor.Client
{
    public class Groups : List<Group>
    {
    }

    public class Group
    {
        public string Title { get; set; }
        public List<Item> Items { get; } = new List<Item>();

        public Group()
        {
        }

        public Group(string title)
        {
            Title = title;
        }

        public override string ToString()
        {
            return "== " + Title + " ==";
        }
    }

    public enum SimpleItemStyle
    {
        Information,
        Important,
        Failure
    }

    /// <summary>
    /// An item of a group: its kind, id, title and subtitle
    /// </summary>
    public abstract class Item
    {
        private readonly string kind, id, title, subtitle;

        protected Item(string kind, string id, string title, string subtitle)
        {
            this.kind = kind;
            this.id = id;
            this.title = title;
            this.subtitle = subtitle;
        }

        public override string ToString()
        {
            return string.Format("[{0}{1}] {2} | {3}", kind, id == null ? "" : " " + id, title, subtitle);
        }
    }

    public class SimpleItem : Item
    {
        public SimpleItem(string title, string subtitle, SimpleItemStyle style)
            : base(style.ToString(), null, title, subtitle)
        {
        }
    }

    public class PageItem : Item
    {
        public PageItem(int pageId, string title, string subtitle) : base("page", pageId.ToString(), title, subtitle)
        {
        }
    }

    public class CommandItem : Item
    {
        public CommandItem(int commandId, string title, string subtitle)
            : base("command", commandId.ToString(), title, subtitle)
        {
        }
    }

    public class TextInputItem : Item
    {
        public TextInputItem(string inputId, string title, string subtitle) : base("text", inputId, title, subtitle)
        {
        }
    }

    public class NumberInputItem : Item
    {
        public NumberInputItem(string inputId, string title, string subtitle) : base("number", inputId, title, subtitle)
        {
        }
    }

    public class TimeInputItem : Item
    {
        public TimeInputItem(string inputId, string title, string subtitle) : base("time", inputId, title, subtitle)
        {
        }
    }

    public class DateInputItem : Item
    {
        public DateInputItem(string inputId, string title, string subtitle) : base("date", inputId, title, subtitle)
        {
        }
    }

    public class DateTimeInputItem : Item
    {
        public DateTimeInputItem(string inputId, string title, string subtitle)
            : base("datetime", inputId, title, subtitle)
        {
        }
    }

    public class PickListInputItem : Item
    {
        public PickListInputItem(string inputId, string title, string subtitle, PickListItems items)
            : base("pick", inputId, title, subtitle + " | " + string.Join(", ", items))
        {
        }
    }

    public class PickListItems : List<PickListItem>
    {
    }

    public class PickListItem
    {
        private readonly int id;
        private readonly string title;

        public PickListItem(int id, string title)
        {
            this.id = id;
            this.title = title;
        }

        public override string ToString()
        {
            return id + " " + title;
        }
    }
}
