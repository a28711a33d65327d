/*
 * Drives Workflow1 through SPWorkflowHost without threads. Each test starts it for Contract.docx
 * with alice as originator and Bob in the initiation data, submits task forms by assignee through
 * AlterTask, and checks the open tasks, Error and Completed. The assertions expect task type 1 for
 * the first approver, 2 for the second, 3 for each countersigner and 0 for the originator after a
 * rejection, with comment trails in beforeComments and afterComments.
 */
namespace ApprovalSequentialEdition {
	using System.Collections;
	using Microsoft.SharePoint;
	using Microsoft.SharePoint.Workflow;
	using Xunit;

	public class Workflow1Tests {
		private const string ApproveTitle = "请审批 Contract.docx";
		private const string RejectTitle = "Contract.docx 被退回，请审批。";

		/// <summary>
		/// Start returns once the workflow waits on its first task, so callers find Bob's task
		/// already open.
		/// </summary>
		private static SPWorkflowHost Start() {
			SPWorkflowActivationProperties properties = new SPWorkflowActivationProperties();
			properties.Web = new SPWeb();
			properties.Item = new SPListItem();
			properties.Item.DisplayName = "Contract.docx";
			properties.Originator = "alice";
			properties.InitiationData = "<Init><contact><Person><DisplayName>Bob</DisplayName></Person></contact><comments>please review</comments></Init>";
			SPWorkflowHost host = new SPWorkflowHost(new Workflow1(), properties);
			host.Start();
			return host;
		}

		private static string Person(string name) {
			return "<Person><DisplayName>" + name + "</DisplayName></Person>";
		}

		//Submits the form of the open task assigned to the person, as field, value pairs.
		private static void Submit(SPWorkflowHost host, string assignee, params string[] fields) {
			Hashtable values = new Hashtable();
			for (int i = 0; i < fields.Length; i += 2)
				values[fields[i]] = fields[i + 1];
			// The first open task with that assignee takes the form, and AlterTask resumes the
			// workflow before it returns.
			host.AlterTask(host.OpenTasks.Find(task => task.Properties.AssignedTo == assignee), values);
		}

		/// <summary>
		/// Bob approves and names Carol, then Carol approves and names Dan and Erin through
		/// contact1 and contact2, which leaves two countersigner tasks open.
		/// </summary>
		private static SPWorkflowHost ToCountersigners() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "True", "comments", "ok", "contact", Person("Carol"));
			Submit(host, "Carol", "approved", "True", "contact1", Person("Dan"), "contact2", Person("Erin"));
			return host;
		}

		/// <summary>
		/// Assert.Single fails unless exactly one task is open, so this also proves that earlier
		/// tasks were closed or deleted.
		/// </summary>
		private static SPWorkflowTaskProperties OnlyTask(SPWorkflowHost host, int taskType, string assignedTo, string title) {
			Assert.Null(host.Error);
			SPWorkflowTaskProperties task = Assert.Single(host.OpenTasks).Properties;
			Assert.Equal(taskType, task.TaskType);
			Assert.Equal(assignedTo, task.AssignedTo);
			Assert.Equal(title, task.Title);
			return task;
		}

		[Fact]
		public void StartGivesTheFirstApproverTask1() {
			SPWorkflowTaskProperties task = OnlyTask(Start(), 1, "Bob", ApproveTitle);
			// The trail starts with the originator's name, " : ", the initiation comments and a
			// newline.
			Assert.Equal("alice : please review\n", task.ExtendedProperties["beforeComments"]);
		}

		[Fact]
		public void FirstApproverApprovesAndNamesTheSecond() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "True", "comments", "ok", "contact", Person("Carol"));
			SPWorkflowTaskProperties task = OnlyTask(host, 2, "Carol", ApproveTitle);
			// Bob's comment is appended in the same form after alice's line.
			Assert.Equal("alice : please review\nBob : ok\n", task.ExtendedProperties["beforeComments"]);
		}

		[Fact]
		public void FirstApproverRejectsBackToTheOriginator() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "False", "comments", "not yet");
			SPWorkflowTaskProperties task = OnlyTask(host, 0, "alice", RejectTitle);
			// The rejecting approver's comment goes into afterComments on the task sent back.
			Assert.Equal("Bob : not yet\n", task.ExtendedProperties["afterComments"]);
		}

		[Fact]
		public void OriginatorNamesAFirstApproverAgain() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "False");
			// A rejection without comments still returns the item to alice, whose form only needs
			// a new contact.
			Submit(host, "alice", "contact", Person("Dave"));
			OnlyTask(host, 1, "Dave", ApproveTitle);
		}

		[Fact]
		public void SecondApproverNamesTwoCountersigners() {
			SPWorkflowHost host = ToCountersigners();
			Assert.Null(host.Error);
			// Dan comes before Erin because OpenTasks keeps the order in which the tasks were
			// added.
			Assert.Equal(new[] { "Dan", "Erin" }, host.OpenTasks.ConvertAll(task => task.Properties.AssignedTo));
			Assert.All(host.OpenTasks, task => Assert.Equal(3, task.Properties.TaskType));
		}

		[Fact]
		public void SecondApproverRejectsBackToTheFirst() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "True", "contact", Person("Carol"));
			Submit(host, "Carol", "approved", "False", "comments", "fix it");
			SPWorkflowTaskProperties task = OnlyTask(host, 1, "Bob", RejectTitle);
			Assert.Equal("Carol : fix it\n", task.ExtendedProperties["afterComments"]);
		}

		[Fact]
		public void BothCountersignersApproveAndTheWorkflowCompletes() {
			SPWorkflowHost host = ToCountersigners();
			Submit(host, "Dan", "approved", "True");
			Submit(host, "Erin", "approved", "True");
			Assert.Null(host.Error);
			Assert.True(host.Completed);
			Assert.Empty(host.OpenTasks);
		}

		[Fact]
		public void CountersignerRejectsAndTheChainRunsAgain() {
			SPWorkflowHost host = ToCountersigners();
			Submit(host, "Dan", "approved", "False", "comments", "no");
			// Dan's rejection leaves Erin's task open, and the chain restarts with Bob only after
			// Erin also answers.
			OnlyTask(host, 3, "Erin", ApproveTitle);
			Submit(host, "Erin", "approved", "True");
			SPWorkflowTaskProperties task = OnlyTask(host, 1, "Bob", RejectTitle);
			Assert.Contains("Dan : no\n", (string)task.ExtendedProperties["afterComments"]);
			Submit(host, "Bob", "approved", "True");
			OnlyTask(host, 2, "Carol", ApproveTitle);
			Submit(host, "Carol", "approved", "True");
			// Carol's second approval names no countersigners, yet two type-3 tasks are open
			// again.
			Assert.Equal(2, host.OpenTasks.FindAll(open => open.Properties.TaskType == 3).Count);
			Assert.False(host.Completed);
		}

		[Fact]
		public void ApprovedOtherThanTrueOrFalseStopsTheWorkflow() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "maybe");
			// Run catches the FormatException into Error and clears every pending wait, so later
			// submissions no longer move the workflow.
			Assert.IsType<System.FormatException>(host.Error);
			Assert.False(host.Completed);
		}

		[Fact]
		public void EmptyContactAndMissingCommentsAreKeptOut() {
			SPWorkflowHost host = Start();
			Submit(host, "Bob", "approved", "True", "contact", "");
			// With an empty contact the next task goes to an empty name, and with no comments
			// field no line is added to the trail.
			SPWorkflowTaskProperties task = OnlyTask(host, 2, "", ApproveTitle);
			Assert.Equal("alice : please review\n", task.ExtendedProperties["beforeComments"]);
		}
	}
}
