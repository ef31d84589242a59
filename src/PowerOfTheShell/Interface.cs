using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using MM.Monitor.Client;
using DateTime = MM.Monitor.Client.DateTime;

namespace PowerOfTheShell
{
    /// <summary>
    /// Interface interaction
    /// </summary>
    public partial class Program : ClientPlugin
    {
        #region Variables
        /// <summary>
        /// PowerShell variables
        /// </summary>
        private readonly RunPowerShellScript newScript = new RunPowerShellScript();
        private Collection<PSObject> psObjects;

        private List<int> runningCommands = new List<int>();
        private Dictionary<int, Group> resultDic = new Dictionary<int, Group>();

        /// <summary>
        /// Page handling variables
        /// </summary>
        private List<int> pageList;
        private Dictionary<int, Tuple<int, string, string>> subpageDic;
        private Dictionary<int, Tuple<int, string, string, string, bool>> commandDic;
        private Dictionary<string, Tuple<int, string, string, string>> commandInputDic;
        private Dictionary<string, Tuple<int, int, string, bool>> commandInputValuesDic;
        private Dictionary<string, List<Tuple<int, string>>> commandInputPickDic;
        private Dictionary<int, int> commandInputValuesClearDic;

        /// <summary>
        /// Groups used by this plugin
        /// </summary>
        private Groups groups_Menu;
        private Group firstGroup;

        /// <summary>
        /// Variable for limiting outputs
        /// </summary>
        private int maxResults;

        /// <summary>
        /// Variables used for impersonation
        /// </summary>
        private string domainSetting;
        private string userSetting;
        private string passwordSetting;
        private string impersonation;

        /// <summary>
        /// Logging related
        /// </summary>
        private string logging;
        private int LogLevel;
        private bool firstrun = true;

        /// <summary>
        /// Partial input setting
        /// </summary>
        private string globalAllowPartialInput;

        #endregion

        #region Logger
        /// <summary>
        /// A simple logger
        /// </summary>
        /// <param name="type">Type of the log message arriving</param>
        /// <param name="message">String containing the log message</param>
        public void Logger(string type, string message)
        {
            if (logging != "True") return;
            switch (type.ToLower())
            {
                case "debug":
                    if (LogLevel == 1)
                        Trace(string.Format("[{0}] {1}", type.ToUpper(), message));
                    break;
                case "info":
                    if (LogLevel < 3)
                        Trace(string.Format("[{0}] {1}", type.ToUpper(), message));
                    break;
                case "warn":
                    if (LogLevel < 4)
                        Trace(string.Format("[{0}] {1}", type.ToUpper(), message));
                    break;
                case "error":
                    if (LogLevel <= 4)
                        Trace(string.Format("[{0}] {1}", type.ToUpper(), message));
                    break;
            }
        }
        #endregion

        #region PCMon dialog 'overrides'
        /// <summary>
        /// Reads the plugin settings
        /// </summary>
        public override void PluginDataCheck()
        {
            // Read settings from the configuration string into corresponding variables
            domainSetting = GetValueForKey("Domain");
            userSetting = GetValueForKey("User");
            passwordSetting = GetValueForKey("Password");
            impersonation = GetValueForKey("Impersonate");
            logging = GetValueForKey("Logging");
            LogLevel = Convert.ToInt32(GetValueForKey("LogLevel"));
            globalAllowPartialInput = GetValueForKey("PartialInput");
        }

        /// <summary>
        /// This are the dialogs you see when you go to 'More details' in PC Monitor
        /// </summary>
        /// <returns></returns>
        public override Groups GetAdditionalComputerDetails()
        {
            try
            {
                #region First run
                if (firstrun)
                {
                    pageList = new List<int>();
                    subpageDic = new Dictionary<int, Tuple<int, string, string>>();
                    commandDic = new Dictionary<int, Tuple<int, string, string, string, bool>>();
                    commandInputDic = new Dictionary<string, Tuple<int, string, string, string>>();
                    commandInputValuesDic = new Dictionary<string, Tuple<int, int, string, bool>>();
                    commandInputPickDic = new Dictionary<string, List<Tuple<int, string>>>();
                    commandInputValuesClearDic = new Dictionary<int, int>();

                    var inputIndex = 0;

                    groups_Menu = new Groups();

                    firstGroup = new Group();

                    var location =
                        Path.GetDirectoryName(new Uri(Assembly.GetAssembly(typeof(Program)).CodeBase).LocalPath);

                    var doc = new XmlDocument();
                    doc.Load(Path.Combine(location, "config.xml"));

                    var nodeList = doc.SelectNodes("main/group");
                    foreach (XmlNode node in nodeList)
                    {
                        var groupTitle = node.Attributes["title"].InnerText;
                        var groupEnabled = node.Attributes["enabled"].InnerText;
                        maxResults = Convert.ToInt32(node.Attributes["maxResults"].InnerText);

                        if (groupEnabled != "True")
                        {
                            continue;
                        }

                        firstGroup.Title = groupTitle;
                        var pageNodes = node.SelectNodes("page");
                        foreach (XmlNode pageNode in pageNodes)
                        {
                            var pageTitle = pageNode.Attributes["title"].InnerText;
                            var pageId = Convert.ToInt32(pageNode.Attributes["pageId"].InnerText);
                            var pageSubTitle = pageNode.Attributes["subtitle"].InnerText;
                            var pageEnabled = pageNode.Attributes["enabled"].InnerText;

                            if (pageEnabled != "True")
                            {
                                continue;
                            }
                            firstGroup.Items.Add(new PageItem(pageId, pageTitle, pageSubTitle));
                            pageList.Add(pageId);

                            var subpageNodes = pageNode.SelectNodes("subpage");

                            foreach (XmlNode subpageNode in subpageNodes)
                            {
                                int subpageParentId;
                                var subpageParentAttribute = subpageNode.Attributes["parent"];

                                if (subpageParentAttribute != null && !string.IsNullOrEmpty(subpageParentAttribute.Value))
                                {
                                    subpageParentId = Convert.ToInt32(subpageNode.Attributes["parent"].InnerText);
                                }
                                else
                                {
                                    subpageParentId = pageId;
                                }

                                var subpageTitle = subpageNode.Attributes["title"].InnerText;
                                var subpageId = Convert.ToInt32(subpageNode.Attributes["pageId"].InnerText);
                                var subpageSubTitle = subpageNode.Attributes["subtitle"].InnerText;
                                var subpageEnabled = subpageNode.Attributes["enabled"].InnerText;

                                if (subpageEnabled != "True")
                                {
                                    continue;
                                }

                                subpageDic.Add(subpageId, new Tuple<int, string, string>(subpageParentId, subpageTitle,
                                    subpageSubTitle));

                                var commandNodes = subpageNode.SelectNodes("command");

                                if (commandNodes != null)
                                {
                                    foreach (XmlNode commandNode in commandNodes)
                                    {
                                        if (commandNode.Attributes == null)
                                        {
                                            continue;
                                        }

                                        var staticInputs = globalAllowPartialInput == "True";
                                        var commandItemTitle = commandNode.Attributes["title"].InnerText;
                                        var commandItemId =
                                            Convert.ToInt32(commandNode.Attributes["commandId"].InnerText);
                                        var commandPath = commandNode.Attributes["path"].InnerText;
                                        var commandArguments = commandNode.Attributes["arguments"].InnerText;
                                        var commandAllowPartialInput = commandNode.Attributes["allowPartialInput"];

                                        if (commandAllowPartialInput != null && !string.IsNullOrEmpty(commandAllowPartialInput.Value))
                                        {
                                            var commandSpecificPartialInput = commandNode.Attributes["allowPartialInput"].InnerText;

                                            if (commandSpecificPartialInput.ToLower() == "true" || globalAllowPartialInput == "True")
                                            {
                                                staticInputs = true;
                                            }
                                        }

                                        commandDic.Add(commandItemId,
                                            new Tuple<int, string, string, string, bool>(subpageId, commandItemTitle,
                                                commandPath, commandArguments, staticInputs));

                                        var commandInputNodes = commandNode.SelectNodes("commandInput");

                                        if (commandInputNodes != null)
                                        {
                                            commandInputValuesClearDic.Add(commandItemId, commandItemId + 10000);
                                            Logger("Debug", string.Format("Added commandInputValuesClearDic Item, CommandId: {0}, CommandClearID: {1}", commandItemId, commandItemId + 10000));

                                            foreach (XmlNode commandInputNode in commandInputNodes)
                                            {
                                                if (commandInputNode.Attributes == null)
                                                {
                                                    continue;
                                                }

                                                var commandInputName = commandInputNode.Attributes["name"].InnerText;
                                                var commandInputType =
                                                    commandInputNode.Attributes["inputType"].InnerText;
                                                var commandInputTitle = commandInputNode.Attributes["title"].InnerText;
                                                var commandInputSubTitle =
                                                    commandInputNode.Attributes["subtitle"].InnerText;

                                                commandInputDic.Add(commandInputName,
                                                    new Tuple<int, string, string, string>(commandItemId,
                                                        commandInputType, commandInputTitle, commandInputSubTitle));
                                                commandInputValuesDic.Add(commandInputName,
                                                    new Tuple<int, int, string, bool>(commandItemId, inputIndex,
                                                        string.Empty, false));

                                                inputIndex = inputIndex + 1;

                                                Logger("Debug",
                                                    string.Format(
                                                        "(CommandInputDic) name: {0}, type: {1}, title: {2}, subtitle: {3}, commandId: {4}",
                                                        commandInputName, commandInputType, commandInputTitle,
                                                        commandInputSubTitle, commandItemId));

                                                Logger("Debug",
                                                    string.Format(
                                                        "(CommandInputValuesDic) commandID: {0}, Arrived: {1}, value: {2}, state: {3}",
                                                        commandItemId, inputIndex, "", "false"));

                                                if (commandInputType.ToLower() == "picklistinputitem")
                                                {
                                                    Logger("Debug", "A PickListInputItem is found.");
                                                    var commandInputSubItemNodes =
                                                        commandInputNode.SelectNodes("pickItem");

                                                    if (commandInputSubItemNodes != null)
                                                    {
                                                        Logger("Debug", "A pick Item is found");
                                                        var pickItemArrived = 1;
                                                        var pickItemValueList = new List<Tuple<int, string>>();
                                                        foreach (XmlNode commandInputSubItemNode in commandInputSubItemNodes)
                                                        {
                                                            if (commandInputSubItemNode.Attributes == null) continue;
                                                            var pickitemValue = commandInputSubItemNode.Attributes["title"].InnerText;
                                                            pickItemValueList.Add(new Tuple<int, string>(pickItemArrived, pickitemValue));
                                                            Logger("Debug", string.Format("Pick Item: {0}, {1} was added", pickItemArrived, pickitemValue));
                                                            pickItemArrived = pickItemArrived + 1;
                                                        }
                                                        if (pickItemValueList.Count != 0)
                                                        {
                                                            Logger("Debug", string.Format("Adding a new commandInputPickDic item with {0} items", pickItemValueList.Count.ToString()));
                                                            commandInputPickDic.Add(commandInputName, pickItemValueList);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    groups_Menu.Add(firstGroup);
                    firstrun = false;
                }
                #endregion

                #region Generic return value
                return groups_Menu;
                #endregion
            }
            catch (Exception)
            {
                Logger("Error", "Problem detected in the parser, please check the XML file");
                groups_Menu.Clear();
                // The generic group options
                firstGroup.Items.Add(new SimpleItem("Problem detected in the parser, please check the XML file",
                    "Error in the plugin", SimpleItemStyle.Important));

                groups_Menu.Add(firstGroup);
                return groups_Menu;
            }
        }

        /// <summary>
        /// This dialog is the one you see when you are selecting 'More details' and expand a page
        /// The method below creates that
        /// </summary>
        /// <param name="pageId">ID of the page selected by the user</param>
        /// <returns></returns>
        public override Groups GetPageDetails(int pageId)
        {
            try
            {

                // Variable to hold all the returning groups
                var groups = new Groups();

                if (pageList.Contains(pageId))
                {
                    // This is a main page
                    // Check for subpages
                    var availablePages = new Group("Available Pages");
                    foreach (var subPageItem in subpageDic)
                    {
                        if (subPageItem.Value.Item1 == pageId)
                        {
                            // SubPage is found                        
                            availablePages.Items.Add(new PageItem(subPageItem.Key, subPageItem.Value.Item2,
                                subPageItem.Value.Item3));
                        }
                    }
                    groups.Add(availablePages);
                }
                else if (subpageDic.ContainsKey(pageId))
                {
                    // This is a subpage, lets check the commandItems
                    // Add another group for the available pages
                    var availablePages = new Group("Available Pages/Scripts");
                    foreach (var subPageItem in subpageDic)
                    {
                        // we dont need to check for sub sub pages due to not beeing able to nest pagedata anyway so just get it done
                        if (subPageItem.Value.Item1 == pageId)
                        {                            
                            // SubPage is found                        
                            availablePages.Items.Add(new PageItem(subPageItem.Key, subPageItem.Value.Item2,
                                subPageItem.Value.Item3));
                        }
                    }

                    // Here we check the command/action items
                    foreach (var commandItem in commandDic)
                    {
                        var inputSuccess = false;
                        if (commandItem.Value.Item1 == pageId)
                        {
                            var requireAllInput = true;
                            // Create a group for each action item
                            var commandGroup = new Group(string.Format("Input Controls({0})", commandItem.Value.Item2));

                            foreach (var commandInputItem in commandInputDic)
                            {
                                if (commandInputItem.Value.Item1 == commandItem.Key)
                                {
                                    if (requireAllInput)
                                    {
                                        if (commandItem.Value.Item5)
                                            commandGroup.Items.Add(new SimpleItem("Partial Input Info",
                                                "Not all input is required", SimpleItemStyle.Information));
                                        else
                                            commandGroup.Items.Add(new SimpleItem("Partial Input Info",
                                                "ALL input is required!", SimpleItemStyle.Information));
                                        requireAllInput = false;
                                    }

                                    var inputtype = commandInputItem.Value.Item2;
                                    switch (inputtype.ToLower())
                                    {
                                        case "textinputitem":
                                            commandGroup.Items.Add(new TextInputItem(commandInputItem.Key,
                                                commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            Logger("Debug",
                                                string.Format(
                                                    "commandInputExtract.Key: {0}, commandInputArgs-1: {1}, commandInputArgs-2: {2}, commandInputArgs-3 {3}, commandInputArgs-4 {4}",
                                                    commandInputItem.Key,
                                                    commandInputItem.Value.Item1, commandInputItem.Value.Item2,
                                                    commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            if (!commandInputValuesDic.ContainsKey(commandInputItem.Key)) continue;
                                            var dicValueText = commandInputValuesDic[commandInputItem.Key];
                                            if (dicValueText.Item4)
                                            {
                                                commandGroup.Items.Add(new SimpleItem(dicValueText.Item3,
                                                    commandInputItem.Value.Item3, SimpleItemStyle.Information));
                                                inputSuccess = true;
                                            }
                                            else
                                            {
                                                commandGroup.Items.Add(new SimpleItem("PLEASE ADD", "The required values",
                                                    SimpleItemStyle.Important));
                                            }

                                            break;
                                        case "numberinputitem":
                                            commandGroup.Items.Add(new NumberInputItem(commandInputItem.Key,
                                                commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            Logger("Debug",
                                                string.Format(
                                                    "commandInputExtract.Key: {0}, commandInputArgs-1: {1}, commandInputArgs-2: {2}, commandInputArgs-3 {3}, commandInputArgs-4 {4}",
                                                    commandInputItem.Key,
                                                    commandInputItem.Value.Item1, commandInputItem.Value.Item2,
                                                    commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            if (!commandInputValuesDic.ContainsKey(commandInputItem.Key)) continue;
                                            var dicValueNum = commandInputValuesDic[commandInputItem.Key];
                                            if (dicValueNum.Item4)
                                            {
                                                commandGroup.Items.Add(new SimpleItem(dicValueNum.Item3,
                                                    commandInputItem.Value.Item3, SimpleItemStyle.Information));
                                                inputSuccess = true;
                                            }
                                            else
                                            {
                                                commandGroup.Items.Add(new SimpleItem("PLEASE ADD", "The required values",
                                                    SimpleItemStyle.Important));
                                            }

                                            break;

                                        case "timeinputitem":
                                            commandGroup.Items.Add(new TimeInputItem(commandInputItem.Key,
                                                commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            Logger("Debug",
                                                string.Format(
                                                    "commandInputExtract.Key: {0}, commandInputArgs-1: {1}, commandInputArgs-2: {2}, commandInputArgs-3 {3}, commandInputArgs-4 {4}",
                                                    commandInputItem.Key,
                                                    commandInputItem.Value.Item1, commandInputItem.Value.Item2,
                                                    commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            if (!commandInputValuesDic.ContainsKey(commandInputItem.Key)) continue;
                                            var dicValueTime = commandInputValuesDic[commandInputItem.Key];
                                            if (dicValueTime.Item4)
                                            {
                                                commandGroup.Items.Add(new SimpleItem(dicValueTime.Item3,
                                                    commandInputItem.Value.Item3, SimpleItemStyle.Information));
                                                inputSuccess = true;
                                            }
                                            else
                                            {
                                                commandGroup.Items.Add(new SimpleItem("PLEASE ADD", "The required values",
                                                    SimpleItemStyle.Important));
                                            }

                                            break;
                                        case "dateinputitem":
                                            commandGroup.Items.Add(new DateInputItem(commandInputItem.Key,
                                                commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            Logger("Debug",
                                                string.Format(
                                                    "commandInputExtract.Key: {0}, commandInputArgs-1: {1}, commandInputArgs-2: {2}, commandInputArgs-3 {3}, commandInputArgs-4 {4}",
                                                    commandInputItem.Key, commandInputItem.Value.Item1,
                                                    commandInputItem.Value.Item2, commandInputItem.Value.Item3,
                                                    commandInputItem.Value.Item4));

                                            if (!commandInputValuesDic.ContainsKey(commandInputItem.Key)) continue;
                                            var dicValueDate = commandInputValuesDic[commandInputItem.Key];
                                            if (dicValueDate.Item4)
                                            {
                                                commandGroup.Items.Add(new SimpleItem(dicValueDate.Item3,
                                                    commandInputItem.Value.Item3, SimpleItemStyle.Information));
                                                inputSuccess = true;
                                            }
                                            else
                                            {
                                                commandGroup.Items.Add(new SimpleItem("PLEASE ADD", "The required values",
                                                    SimpleItemStyle.Important));
                                            }

                                            break;
                                        case "datetimeinputitem":
                                            commandGroup.Items.Add(new DateTimeInputItem(commandInputItem.Key,
                                                commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            Logger("Debug",
                                                string.Format(
                                                    "commandInputExtract.Key: {0}, commandInputArgs-1: {1}, commandInputArgs-2: {2}, commandInputArgs-3 {3}, commandInputArgs-4 {4}",
                                                    commandInputItem.Key,
                                                    commandInputItem.Value.Item1, commandInputItem.Value.Item2,
                                                    commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            if (!commandInputValuesDic.ContainsKey(commandInputItem.Key)) continue;
                                            var dicValueDateTime = commandInputValuesDic[commandInputItem.Key];
                                            if (dicValueDateTime.Item4)
                                            {
                                                commandGroup.Items.Add(new SimpleItem(dicValueDateTime.Item3,
                                                    commandInputItem.Value.Item3, SimpleItemStyle.Information));
                                                inputSuccess = true;
                                            }
                                            else
                                            {
                                                commandGroup.Items.Add(new SimpleItem("PLEASE ADD", "The required values",
                                                    SimpleItemStyle.Important));
                                            }

                                            break;
                                        case "picklistinputitem":
                                            var pickItems = new PickListItems();
                                            var pickItemList = commandInputPickDic[commandInputItem.Key];
                                            foreach (var pickList in pickItemList)
                                            {
                                                pickItems.Add(new PickListItem(pickList.Item1, pickList.Item2));
                                            }

                                            commandGroup.Items.Add(new PickListInputItem(commandInputItem.Key,
                                                commandInputItem.Value.Item3, commandInputItem.Value.Item4, pickItems));

                                            Logger("Debug",
                                                string.Format(
                                                    "commandInputExtract.Key: {0}, commandInputArgs-1: {1}, commandInputArgs-2: {2}, commandInputArgs-3 {3}, commandInputArgs-4 {4}",
                                                    commandInputItem.Key,
                                                    commandInputItem.Value.Item1, commandInputItem.Value.Item2,
                                                    commandInputItem.Value.Item3, commandInputItem.Value.Item4));

                                            if (commandInputValuesDic.ContainsKey(commandInputItem.Key))
                                            {
                                                var dicValue = commandInputValuesDic[commandInputItem.Key];
                                                if (dicValue.Item4)
                                                {
                                                    commandGroup.Items.Add(new SimpleItem(dicValue.Item3, commandInputItem.Value.Item3,
                                                        SimpleItemStyle.Information));
                                                    inputSuccess = true;
                                                }
                                                else
                                                {
                                                    commandGroup.Items.Add(new SimpleItem("PLEASE ADD", "The required values", SimpleItemStyle.Important));
                                                }
                                            }
                                            break;
                                    }
                                }
                            }

                            if (inputSuccess)
                            {
                                if (commandInputValuesClearDic.ContainsKey(commandItem.Key))
                                {
                                    commandGroup.Items.Add(new CommandItem(commandInputValuesClearDic[commandItem.Key], "Clear input values", "Status: Idle"));
                                    Logger("Debug", string.Format("Clear command is needed for commandId: {0}, adding using id: {1}", commandItem.Key, commandInputValuesClearDic[commandItem.Key]));
                                }
                            }

                            lock (runningCommands)
                            {
                                if (!runningCommands.Contains(commandItem.Key))
                                {
                                    availablePages.Items.Add(new CommandItem(commandItem.Key, commandItem.Value.Item2, "Status: Idle"));
                                }
                                else
                                {
                                    availablePages.Items.Add(new CommandItem(commandItem.Key, commandItem.Value.Item2, "Status: Running"));
                                }
                            }

                            groups.Add(commandGroup);
                        }
                    }
                    groups.Add(availablePages);

                    lock (resultDic)
                    {
                        if (resultDic.ContainsKey(pageId))
                        {
                            groups.Add(resultDic[pageId]);
                        }
                    }
                }
                return groups;
            }
            catch (Exception e)
            {
                groups_Menu.Clear();
                Logger("Error","Problem creating page(s), can be because of service restart while beeing on an old page on the client." + e.StackTrace);                
                firstGroup.Items.Add(new SimpleItem("Problem creating page(s), can be because of service restart while beeing on an old page on the client. Please go to the main menu and back again.",
                    "Error in the plugin", SimpleItemStyle.Important));
                groups_Menu.Add(firstGroup);
                return groups_Menu;
            }
            
        }
        #endregion

        #region This holds all the logic for executing commands and alert user to result
        /// <summary>
        /// This works on a page
        /// This hold the what is supposed to happen when something is sent from the client
        /// </summary>
        /// <param name="pageId"></param>
        /// <param name="commandId"></param>
        public override void PageCommandReceived(int pageId, int commandId)
        {
            try
            {
                Logger("Debug", string.Format("Command id received: {0}",commandId));

                if (commandId > 10000)
                {
                    var resetItems = new Dictionary<string, Tuple<int, int>>();
                    Logger("Debug", "Inside clear input command section");
                    var commandIdForClear = 0;
                    foreach (var clearInputItem in commandInputValuesClearDic)
                    {
                        if (clearInputItem.Value == commandId)
                        {
                            commandIdForClear = clearInputItem.Key;
                            Logger("Debug", string.Format("Key: {0} found from Value: {1}", commandIdForClear, commandId));
                        }
                    }

                    foreach (var commandInputValuesItem in commandInputValuesDic)
                    {
                        var tuple = commandInputValuesItem.Value;
                        if (tuple.Item1 == commandIdForClear && tuple.Item4)
                        {
                            var key = commandInputValuesItem.Key;
                            var dicCommandId = tuple.Item1;
                            var dicArrived = tuple.Item2;
                            resetItems.Add(key,new Tuple<int, int>(dicCommandId,dicArrived));
                        }
                    }

                    foreach (var clearedItem in resetItems)
                    {
                        var resetValues = clearedItem.Value;
                        Logger("Debug", string.Format("Removing commandInputValue item from dic: {0}", clearedItem.Key));
                        commandInputValuesDic.Remove(clearedItem.Key);
                        Logger("Debug", string.Format("Adding new cleared item, name: {0}, commandId: {1}, Arrived: {2}", clearedItem.Key, resetValues.Item1, resetValues.Item2));
                        commandInputValuesDic.Add(clearedItem.Key, new Tuple<int, int, string, bool>(resetValues.Item1, resetValues.Item2, string.Empty, false));
                    }
                }

                if (commandDic.ContainsKey(commandId))
                {

                    if (!runningCommands.Contains(commandId))
                    {
                        runningCommands.Add(commandId);
                    }

                    var commandResultGroup = new Group(string.Format("Last updated: {0}", System.DateTime.Now));

                    var inputPassed = true;
                    var inputSet = false;
                    var argumentList = new List<Tuple<int, string>>();

                    foreach (var commandInputValuesItem in commandInputValuesDic)
                    {
                        var tuple = commandInputValuesItem.Value;
                        if (tuple.Item1 == commandId)
                        {
                            if (tuple.Item4)
                            {
                                inputSet = true;
                                argumentList.Add(new Tuple<int, string>(tuple.Item2, tuple.Item3));
                                Logger("Debug", string.Format("Adding Input item: {0} to the list", commandInputValuesItem.Key));
                            }
                            else
                            {
                                inputPassed = false;
                                argumentList.Add(new Tuple<int, string>(tuple.Item2, "NOTSET"));
                                Logger("Debug", string.Format("Input item: {0} were NOT set!!", commandInputValuesItem.Key));
                            }
                        }
                    }
                    var commandDetails = commandDic[commandId];

                    var allArgs = string.Empty;
                    
                    if (argumentList.Count != 0 && inputSet)
                    {
                        argumentList.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                        foreach (var listitem in argumentList)
                        {
                            Logger("Debug", string.Format("Arrived: {0}, Value: {1}", listitem.Item1, listitem.Item2));
                            allArgs = allArgs + QuotePowerShellArgument(listitem.Item2) + " ";
                        }
                        Logger("Debug", "AllArgs: " + allArgs);           
                    }
                    else
                    {
                        Logger("Warn", "NO INPUT ITEMS FOR THE COMMAND WAS SET, USING STATIC IF PRESENT!");
                    }

                    if (!commandDetails.Item5 && !inputPassed)
                    {
                        Logger("Warn", "This command requires ALL input before it will run with params");
                        allArgs = string.Empty;
                    }
                    else if (commandDetails.Item5 && !inputPassed)
                    {
                        Logger("Info", "Partial input is allowed for this command!");
                    }

                    var totalResultNumber = 1;

                    if (impersonation == "True")
                    {
                        Logger("Debug", string.Format("Impersonating: {0}, Domain:{1}, User:{2}",impersonation,domainSetting,userSetting));
                        using (new Impersonation(domainSetting, userSetting, passwordSetting))
                        {
                            if (allArgs == string.Empty)
                            {
                                psObjects = newScript.RunPowershellScript(commandDetails.Item3, commandDetails.Item4);
                                Logger("Info","Running without input controls");
                            }
                            else
                            {
                                psObjects = newScript.RunPowershellScript(commandDetails.Item3, allArgs);
                                Logger("Info", "Running WITH input controls");
                            }
                        }
                    }
                    else
                    {
                        Logger("Debug", string.Format("NOT Impersonating: {0}, Domain:{1}, User:{2}", impersonation, domainSetting, userSetting));
                        if (allArgs == string.Empty)
                        {
                            psObjects = newScript.RunPowershellScript(commandDetails.Item3, commandDetails.Item4);
                            Logger("Info", "Running without input controls");
                        }
                        else
                        {
                            psObjects = newScript.RunPowershellScript(commandDetails.Item3, allArgs);
                            Logger("Info", "Running WITH input controls");
                        }
                    }

                    #region Generic result handling
                    if (psObjects.Count != 0)
                    {
                        if (psObjects.Count > maxResults)
                        {                            
                            commandResultGroup.Items.Add(new SimpleItem(string.Format("Results showing {0} out of {1}", maxResults, psObjects.Count), "", SimpleItemStyle.Important));
                            foreach (var commandResult in psObjects)
                            {
                                if (totalResultNumber <= maxResults)
                                {
                                    if (commandResult != null)
                                    {
                                        commandResultGroup.Items.Add(new SimpleItem(commandResult.ToString(), "",
                                            SimpleItemStyle.Information));
                                        totalResultNumber = totalResultNumber + 1;
                                    }
                                    else
                                    {
                                        commandResultGroup.Items.Add(new SimpleItem("Result did not have any value!",
                                            "", SimpleItemStyle.Important));
                                        totalResultNumber = totalResultNumber + 1;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            foreach (var commandResult in psObjects)
                            {
                                if (commandResult != null)
                                {
                                    commandResultGroup.Items.Add(new SimpleItem(commandResult.ToString(), "",
                                        SimpleItemStyle.Information));
                                }
                                else
                                {
                                    commandResultGroup.Items.Add(new SimpleItem("Result did not have any value!", "",
                                        SimpleItemStyle.Important));
                                }
                            }
                        }

                        if (!resultDic.ContainsKey(pageId))
                        {
                            resultDic.Add(pageId, commandResultGroup);
                        }
                        else
                        {
                            lock (resultDic)
                            {
                                resultDic.Remove(pageId);
                                resultDic.Add(pageId, commandResultGroup);
                            }
                        }

                        lock (runningCommands)
                        {
                            runningCommands.Remove(commandId);
                        }
                    }
                    else
                    {
                        commandResultGroup.Items.Add(new SimpleItem("There is no results returned from the script!, please check the scripts output.", "", SimpleItemStyle.Failure));

                        if (!resultDic.ContainsKey(pageId))
                        {
                            resultDic.Add(pageId, commandResultGroup);
                        }
                        else
                        {
                            lock (resultDic)
                            {
                                resultDic.Remove(pageId);
                                resultDic.Add(pageId, commandResultGroup);
                            }
                        }

                        lock (runningCommands)
                        {
                            runningCommands.Remove(commandId);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                Logger("Error", string.Format("Exception inside PageCommandReceived\n{0}\n{1}",e.Message,e.StackTrace));
                runningCommands.Remove(commandId);
            }
        }
        #endregion

        /// <summary>
        /// Wraps an input value in a single-quoted PowerShell string literal
        /// </summary>
        /// <param name="value">Raw input value</param>
        /// <returns>The value as a single PowerShell argument</returns>
        private static string QuotePowerShellArgument(string value)
        {
            var text = value ?? string.Empty;
            text = text.Replace("'", "''")
                .Replace("\u2018", "\u2018\u2018")
                .Replace("\u2019", "\u2019\u2019")
                .Replace("\u201A", "\u201A\u201A")
                .Replace("\u201B", "\u201B\u201B");
            return "'" + text + "'";
        }

        #region Input value changed
        /// <summary>
        /// This works on a page
        /// Text input value changed handling
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="inputValue"></param>
        public override void TextInputValueChanged(string inputId, string inputValue)
        {
            Logger("Debug", inputId + ": Text input received: " + inputValue);
            if (commandInputValuesDic.ContainsKey(inputId))
            {
                var dicEntry = commandInputValuesDic[inputId];
                Logger("Debug", string.Format("Tuple extracted: commandId:{0} arrived:{1}, value: {2}, state: {3}", dicEntry.Item1.ToString(), dicEntry.Item2.ToString(), dicEntry.Item3.ToString(), dicEntry.Item4.ToString()));
                commandInputValuesDic.Remove(inputId);
                Logger("Debug", "Removing old: " + inputId);
                commandInputValuesDic.Add(inputId, new Tuple<int, int, string, bool>(dicEntry.Item1, dicEntry.Item2, inputValue, true));
                Logger("Debug", "Added new dic item.");
                Logger("Debug", string.Format("inoutId: {0}, CommandId: {1}, Arrived: {2}, Value: {3}", inputId, dicEntry.Item1, dicEntry.Item2, inputValue));                
            }
        }

        /// <summary>
        /// This works on a page
        /// Numeric input value changed handling
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="inputValue"></param>
        public override void NumericInputValueChanged(string inputId, int inputValue)
        {
            Logger("Debug", inputId + ": Numeric input received: " + inputValue);
            if (commandInputValuesDic.ContainsKey(inputId))
            {
                var dicEntry = commandInputValuesDic[inputId];
                Logger("Debug", string.Format("Tuple extracted: commandId:{0} arrived:{1}, value: {2}, state: {3}", dicEntry.Item1.ToString(), dicEntry.Item2.ToString(), dicEntry.Item3.ToString(), dicEntry.Item4.ToString()));
                commandInputValuesDic.Remove(inputId);
                Logger("Debug", "Removing old: " + inputId);
                commandInputValuesDic.Add(inputId,
                    new Tuple<int, int, string, bool>(dicEntry.Item1, dicEntry.Item2, inputValue.ToString(), true));
                Logger("Debug", "Added new dic item.");
                Logger("Debug", string.Format("inoutId: {0}, CommandId: {1}, Arrived: {2}, Value: {3}", inputId, dicEntry.Item1, dicEntry.Item2, inputValue));
            }
        }

        /// <summary>
        /// This works on a page
        /// Time input valed changed handling
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="inputValue"></param>
        public override void TimeInputValueChanged(string inputId, Time inputValue)
        {
            Logger("Debug", inputId + ": Time input received (hhmm): " + inputValue);
            if (commandInputValuesDic.ContainsKey(inputId))
            {
                var dicEntry = commandInputValuesDic[inputId];
                Logger("Debug", string.Format("Tuple extracted: commandId:{0} arrived:{1}, value: {2}, state: {3}", dicEntry.Item1.ToString(), dicEntry.Item2.ToString(), dicEntry.Item3.ToString(), dicEntry.Item4.ToString()));
                commandInputValuesDic.Remove(inputId);
                Logger("Debug", "Removing old: " + inputId);
                commandInputValuesDic.Add(inputId,
                    new Tuple<int, int, string, bool>(dicEntry.Item1, dicEntry.Item2, inputValue.ToString(), true));
                Logger("Debug", "Added new dic item.");
                Logger("Debug", string.Format("inoutId: {0}, CommandId: {1}, Arrived: {2}, Value: {3}", inputId, dicEntry.Item1, dicEntry.Item2, inputValue));
            }
        }

        /// <summary>
        /// This works on a page
        /// Date input value changed handling
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="inputValue"></param>
        public override void DateInputValueChanged(string inputId, Date inputValue)
        {
            Logger("Debug", inputId + ": Date input received (yyyymmdd): " + inputValue);
            if (commandInputValuesDic.ContainsKey(inputId))
            {
                var dicEntry = commandInputValuesDic[inputId];
                Logger("Debug", string.Format("Tuple extracted: commandId:{0} arrived:{1}, value: {2}, state: {3}", dicEntry.Item1.ToString(), dicEntry.Item2.ToString(), dicEntry.Item3.ToString(), dicEntry.Item4.ToString()));
                commandInputValuesDic.Remove(inputId);
                Logger("Debug", "Removing old: " + inputId);
                commandInputValuesDic.Add(inputId,
                    new Tuple<int, int, string, bool>(dicEntry.Item1, dicEntry.Item2, inputValue.ToString(), true));
                Logger("Debug", "Added new dic item.");
                Logger("Debug", string.Format("inoutId: {0}, CommandId: {1}, Arrived: {2}, Value: {3}", inputId, dicEntry.Item1, dicEntry.Item2, inputValue));
            }
        }

        /// <summary>
        /// This works on a page
        /// Date & Time input changed handling
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="inputValue"></param>
        public override void DateTimeInputValueChanged(string inputId, DateTime inputValue)
        {
            Logger("Debug", inputId + ": Date time input received (yyyymmddhhmm): " + inputValue);
            if (commandInputValuesDic.ContainsKey(inputId))
            {
                var dicEntry = commandInputValuesDic[inputId];
                Logger("Debug", string.Format("Tuple extracted: commandId:{0} arrived:{1}, value: {2}, state: {3}", dicEntry.Item1.ToString(), dicEntry.Item2.ToString(), dicEntry.Item3.ToString(), dicEntry.Item4.ToString()));
                commandInputValuesDic.Remove(inputId);
                Logger("Debug", "Removing old: " + inputId);
                commandInputValuesDic.Add(inputId,
                    new Tuple<int, int, string, bool>(dicEntry.Item1, dicEntry.Item2, inputValue.ToString(), true));
                Logger("Debug", "Added new dic item.");
                Logger("Debug", string.Format("inoutId: {0}, CommandId: {1}, Arrived: {2}, Value: {3}", inputId, dicEntry.Item1, dicEntry.Item2, inputValue));
            }
        }

        /// <summary>
        /// This works on a page
        /// PickList input value changed handling
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="pickListItemId"></param>
        public override void PickListInputValueChanged(string inputId, int pickListItemId)
        {
            Logger("Debug", inputId + ": Pick list input received: " + pickListItemId);
            if (commandInputValuesDic.ContainsKey(inputId))
            {
                var valueToInsert = string.Empty;
                var dicEntry = commandInputValuesDic[inputId];
                var pickItemList = commandInputPickDic[inputId];
                foreach (var pickList in pickItemList)
                {
                    if (pickList.Item1 == pickListItemId)
                    {
                        valueToInsert = pickList.Item2;
                    }
                }

                Logger("Debug", string.Format("Tuple extracted: commandId:{0} arrived:{1}, value: {2}, state: {3}", dicEntry.Item1.ToString(), dicEntry.Item2.ToString(), dicEntry.Item3.ToString(), dicEntry.Item4.ToString()));
                commandInputValuesDic.Remove(inputId);
                Logger("Debug", "Removing old: " + inputId);
                commandInputValuesDic.Add(inputId,
                    new Tuple<int, int, string, bool>(dicEntry.Item1, dicEntry.Item2, valueToInsert, true));
                Logger("Debug", "Added new dic item.");
                Logger("Debug",
                    string.Format("inoutId: {0}, CommandId: {1}, Arrived: {2}, Value: {3}", inputId, dicEntry.Item1, dicEntry.Item2, valueToInsert));                
            }
        }
        #endregion
    }
}
