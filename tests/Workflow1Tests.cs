namespace ApprovalSequentialEdition {
	using System.Collections;
	using Microsoft.SharePoint;
	using Microsoft.SharePoint.Workflow;
	using Xunit;

	public class Workflow1Tests {
		private static SPWorkflowHost Start(string comments) {
			SPWorkflowActivationProperties properties = new SPWorkflowActivationProperties();
			properties.Web = new SPWeb();
			properties.Item = new SPListItem();
			properties.Item.DisplayName = "Contract.docx";
			properties.Originator = "alice";
			properties.InitiationData = "<Init><contact><Person><DisplayName>Bob</DisplayName></Person></contact>" + comments + "</Init>";
			SPWorkflowHost host = new SPWorkflowHost(new Workflow1(), properties);
			host.Start();
			return host;
		}

		private static SPWorkflowTaskProperties OnlyTask(SPWorkflowHost host) {
			Assert.Null(host.Error);
			return Assert.Single(host.OpenTasks).Properties;
		}

		[Fact]
		public void StartGivesTheFirstApproverTask1() {
			SPWorkflowTaskProperties task = OnlyTask(Start("<comments>please review</comments>"));
			Assert.Equal(1, task.TaskType);
			Assert.Equal("Bob", task.AssignedTo);
			Assert.Equal("请审批 Contract.docx", task.Title);
			Assert.Equal("alice : please review\n", task.ExtendedProperties["beforeComments"]);
		}
	}
}
