// Stands in for the ProjectWise client's .NET namespaces, which the project names only in using lines.
namespace PWAttributesNet { }
namespace PWConstantsNet { }
namespace PWDMSNet { }
namespace PWDocumentNet { }
namespace PWDocumentSetNet { }
namespace PWEnvironmentNet { }
namespace PWIconFunctionsNet { }
namespace PWMessageNet { }
namespace PWProjectNet { }
namespace PWSqlNet { }
namespace PWTableNet { }
namespace PWUserGroupNet { }
namespace PWUserNet { }
namespace PWValueListNet { }
