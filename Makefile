# make test: builds the program, its tests and the stand-ins in stubs/, then runs the tests.
# make run:  builds and starts the program with Mono, e.g. make run ARGS=/IgnoreStoredIniFile
CONFIG ?= Debug
NUGET ?= $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)
XUNIT = $(NUGET)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
APP = src/bin/$(CONFIG)/net48/TagView.exe
TESTS = tests/bin/$(CONFIG)/net48/TagView.Tests.dll

.PHONY: all build test run clean

all: build

build:
	dotnet build tests/TagView.Tests.csproj -c $(CONFIG) -nologo -v q

test: build
	xvfb-run -a mono $(XUNIT) $(TESTS) -noshadow

run:
	dotnet build src/TagView.csproj -c $(CONFIG) -nologo -v q
	mono $(APP) $(ARGS)

clean:
	rm -rf src/bin src/obj tests/bin tests/obj
