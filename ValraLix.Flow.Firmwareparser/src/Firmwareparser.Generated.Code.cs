namespace ValraLix.Flow.Firmwareparser
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        none,
        
        @event,
        
        eventCallback,
        
        getVariable,
        
        input,
        
        inputInit,
        
        output,
        
        outputInit,
        
        setVariable,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        
        none,
        
        enabled,
        
        field,
        
        fieldenabled,
        
        parameter,
    }
}
